/*
 * Wraps one zone for export.
 */
using Zaldetor.Model.Measurements;

namespace Zaldetor.Web.UI.Shared.Requests.Measurement;

public class ExportZoneApiRequestDto
{
    public Zone Zone { get; set; }
}
