/*
 * Carries one Kml string alongside the inherited error fields.
 */
using Zaldetor.Web.UI.Shared.Responses.Base;

namespace Zaldetor.Web.UI.Shared.Responses;

public class KmlZoneApiResponseDto : ApiResponseDto
{
    public string Kml { get; set; }
}
