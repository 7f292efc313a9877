/*
 * A named neutron detector record with an active flag.
 */
namespace Zaldetor.Model.MinsUnit.Neutrons;

public class NeutronDetector
{
    public string Id { get; set; }
    public string Name { get; set; }
    public bool IsActive { get; set; }
}
