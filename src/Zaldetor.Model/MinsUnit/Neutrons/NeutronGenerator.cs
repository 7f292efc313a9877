/*
 * A named neutron generator record with an active flag.
 */
namespace Zaldetor.Model.MinsUnit.Neutrons;

public class NeutronGenerator
{
    public string Id { get; set; }
    public string Name { get; set; }
    public bool IsActive { get; set; }
}
