/*
 * Filter by countries, statuses and search text.
 */
namespace Zaldetor.Web.UI.Shared.Requests.Measurement;

public class ManualMeasurementsApiRequestDto
{
    public string[] Countries { get; set; }
    public string[] Statuses { get; set; }
    public string Search { get; set; }
}
