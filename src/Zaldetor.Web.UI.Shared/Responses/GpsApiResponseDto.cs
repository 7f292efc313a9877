/*
 * Wraps one GPS alongside the inherited ErrorCode and Message.
 */
using Zaldetor.Web.UI.Shared.Responses.Base;
using Zaldetor.Model.MinsUnit.GPSs;

namespace Zaldetor.Web.UI.Shared.Responses;

public class GpsApiResponseDto : ApiResponseDto
{
    public GPS Gps { get; set; }
}
