/*
 * A from/to pair of strings for one kind of change.
 */
namespace Zaldetor.Model.CFT.Misc;

public class LandManagementCommon
{
    public string from { get; set; }
    public string to { get; set; }
}
