/*
 * Pairs an Element with an ElementMaintenanceRecord and carries no MinsUnitId.
 */
using Zaldetor.Model.Elements;

namespace Zaldetor.Web.UI.Shared.Requests;

public class SaveElementApiRequestDto
{
    public Element Element { get; set; }
    public ElementMaintenanceRecord ElementMaintenance { get; set; }
}
