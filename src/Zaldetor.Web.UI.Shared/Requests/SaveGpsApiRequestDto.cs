/*
 * Bundles a GPS, a GPSMaintenanceRecord and a MinsUnitId string.
 */
using Zaldetor.Model.MinsUnit.GPSs;

namespace Zaldetor.Web.UI.Shared.Requests;

public class SaveGpsApiRequestDto
{
    public GPS Gps { get; set; }
    public GPSMaintenanceRecord GpsMaintenance { get; set; }
    public string MinsUnitId { get; set; }
}
