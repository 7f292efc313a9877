/*
 * Handles the single-GPS request by passing GpsId and MinsUnitId to GetGPS and wrapping the
 * GpsApiResponseDto. A null from the service is replaced by a GpsApiResponseDto with ErrorCode
 * "Fail", so Data is non-null on both paths.
 */
using Zaldetor.Web.UI.Commons.Client.ClientApi;
using Zaldetor.Web.UI.Shared.Responses;
using MediatR;
using Zaldetor.Web.UI.Shared.Responses.Base;

namespace Zaldetor.Web.UI.Commons.Client.Commands;
public class GetGPSRequestCommandHandler : IRequestHandler<GetGPSRequestCommand, DataCommandClientResponse<GpsApiResponseDto>>
{
    private readonly MinsUnitClientApiService minsUnitClientApiService;
    public GetGPSRequestCommandHandler(MinsUnitClientApiService minsUnitClientApiService)
    {
        this.minsUnitClientApiService = minsUnitClientApiService;
    }

    public async Task<DataCommandClientResponse<GpsApiResponseDto>> Handle(GetGPSRequestCommand req, CancellationToken cancellationToken)
    {
        // Order matters: GpsId goes first and MinsUnitId second, matching GetGPS's parameters.
        var result = await minsUnitClientApiService.GetGPS(req.GpsId, req.MinsUnitId);

        if (result == null)
        {
            var commandResponse = new DataCommandClientResponse<GpsApiResponseDto>
            {
                Data = new GpsApiResponseDto
                {
                    ErrorCode = "Fail"
                }
            };
            return commandResponse;
        }
        else
        {
            var commandResponse = new DataCommandClientResponse<GpsApiResponseDto>
            {
                Data = result
            };
            return commandResponse;
        }
    }
}
