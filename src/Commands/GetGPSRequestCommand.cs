/*
 * Request sent through MediatR to fetch one GPS entry, named by GpsId, from the unit named by
 * MinsUnitId.
 */
using Zaldetor.Web.UI.Shared.Responses;
using Zaldetor.Web.UI.Shared.Responses.Base;
using MediatR;

namespace Zaldetor.Web.UI.Commons.Client.Commands;
public class GetGPSRequestCommand : IRequest<DataCommandClientResponse<GpsApiResponseDto>>
{
    public required string GpsId { get; set; }
    public required string MinsUnitId { get; set; }
}
