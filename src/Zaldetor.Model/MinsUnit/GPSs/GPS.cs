/*
 * A named GPS device record with an active flag.
 */
namespace Zaldetor.Model.MinsUnit.GPSs;

public class GPS
{
    public string Id { get; set; }
    public string Name { get; set; }
    public bool IsActive { get; set; }
}
