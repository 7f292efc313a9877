/*
 * One change: parameter name, old and new values as strings, and an action.
 */
namespace Zaldetor.Model.Projects.PDRP;

public class PDRPChangedProperty
{
    public string ParameterName { get; set; }
    public string OldValue { get; set; }
    public string NewValue { get; set; }
    public string Action { get; set; }
}
