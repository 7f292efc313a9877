/*
 * Measurement filter by project, user, contractor office, statuses and search text, with nullable
 * active and blocked flags.
 */
namespace Zaldetor.Web.UI.Shared.Requests.Measurement;

public class MeasurementsApiRequestDto
{
    public string ProjectId { get; set; }
    public string UserId { get; set; }
    public string ContractorOfficeId { get; set; }
    public string[] Statuses { get; set; }
    public string Search { get; set; }
    public bool? IsActive { get; set; }
    public bool? IsBlocked { get; set; }
}
