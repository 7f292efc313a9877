/*
 * Handles the neutron detector maintenances request by passing MinsUnitId to
 * GetNeutronDetectorMaintenances and wrapping the NeutronDetectorMaintenancesApiResponseDto as
 * Data. A null from the service becomes a new NeutronDetectorMaintenancesApiResponseDto with only
 * ErrorCode set to "Fail", so Data is never null, but its other members are left at their
 * defaults.
 */
using Zaldetor.Web.UI.Commons.Client.ClientApi;
using Zaldetor.Web.UI.Shared.Responses;
using MediatR;
using Zaldetor.Web.UI.Shared.Responses.Base;

namespace Zaldetor.Web.UI.Commons.Client.Commands;
public class GetNeutronDetectorMaintenancesRequestCommandHandler : IRequestHandler<GetNeutronDetectorMaintenancesRequestCommand, DataCommandClientResponse<NeutronDetectorMaintenancesApiResponseDto>>
{
    private readonly MinsUnitClientApiService minsUnitClientApiService;
    public GetNeutronDetectorMaintenancesRequestCommandHandler(MinsUnitClientApiService minsUnitClientApiService)
    {
        this.minsUnitClientApiService = minsUnitClientApiService;
    }

    public async Task<DataCommandClientResponse<NeutronDetectorMaintenancesApiResponseDto>> Handle(GetNeutronDetectorMaintenancesRequestCommand req, CancellationToken cancellationToken)
    {
        // An exception thrown by the service is not caught here and reaches the caller of Send.
        var result = await minsUnitClientApiService.GetNeutronDetectorMaintenances(req.MinsUnitId);

        if (result == null)
        {
            var commandResponse = new DataCommandClientResponse<NeutronDetectorMaintenancesApiResponseDto>
            {
                Data = new NeutronDetectorMaintenancesApiResponseDto
                {
                    ErrorCode = "Fail"
                }
            };
            return commandResponse;
        }
        else
        {
            var commandResponse = new DataCommandClientResponse<NeutronDetectorMaintenancesApiResponseDto>
            {
                Data = result
            };
            return commandResponse;
        }
    }
}
