/*
 * Handles the GPS maintenances request by passing MinsUnitId to GetGPSMaintenances and wrapping
 * the GpsMaintenancesApiResponseDto in a DataCommandClientResponse. When the service returns null,
 * the handler builds an empty GpsMaintenancesApiResponseDto whose only set member is ErrorCode
 * "Fail", so callers must check ErrorCode before reading the list.
 */
using Zaldetor.Web.UI.Commons.Client.ClientApi;
using Zaldetor.Web.UI.Shared.Responses;
using MediatR;
using Zaldetor.Web.UI.Shared.Responses.Base;

namespace Zaldetor.Web.UI.Commons.Client.Commands;
public class GetGPSMaintenancesRequestCommandHandler : IRequestHandler<GetGPSMaintenancesRequestCommand, DataCommandClientResponse<GpsMaintenancesApiResponseDto>>
{
    private readonly MinsUnitClientApiService minsUnitClientApiService;
    public GetGPSMaintenancesRequestCommandHandler(MinsUnitClientApiService minsUnitClientApiService)
    {
        this.minsUnitClientApiService = minsUnitClientApiService;
    }

    public async Task<DataCommandClientResponse<GpsMaintenancesApiResponseDto>> Handle(GetGPSMaintenancesRequestCommand req, CancellationToken cancellationToken)
    {
        // An exception thrown by the service is not caught here and reaches the caller of Send.
        var result = await minsUnitClientApiService.GetGPSMaintenances(req.MinsUnitId);

        if (result == null)
        {
            var commandResponse = new DataCommandClientResponse<GpsMaintenancesApiResponseDto>
            {
                Data = new GpsMaintenancesApiResponseDto
                {
                    ErrorCode = "Fail"
                }
            };
            return commandResponse;
        }
        else
        {
            var commandResponse = new DataCommandClientResponse<GpsMaintenancesApiResponseDto>
            {
                Data = result
            };
            return commandResponse;
        }
    }
}
