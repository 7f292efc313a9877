/*
 * Looks up density meter maintenance data for one unit id by routing the command through MediatR
 * to a handler that queries the client API service. The reply is wrapped without changes, except
 * that a null reply becomes a new DensityMeterMaintenancesApiResponseDto with ErrorCode "Fail",
 * which keeps Data non-null for the caller.
 */
using Zaldetor.Web.UI.Commons.Client.ClientApi;
using Zaldetor.Web.UI.Shared.Responses.Base;
using Zaldetor.Web.UI.Shared.Responses;
using MediatR;

namespace Zaldetor.Web.UI.Commons.Client.Commands;
public class GetDensityMeterMaintenancesRequestCommand : IRequest<DataCommandClientResponse<DensityMeterMaintenancesApiResponseDto>>
{
    public required string MinsUnitId { get; set; }
}

public class GetDensityMeterMaintenancesRequestCommandHandler : IRequestHandler<GetDensityMeterMaintenancesRequestCommand, DataCommandClientResponse<DensityMeterMaintenancesApiResponseDto>>
{
    private readonly MinsUnitClientApiService minsUnitClientApiService;

    public GetDensityMeterMaintenancesRequestCommandHandler(MinsUnitClientApiService minsUnitClientApiService)
    {
        this.minsUnitClientApiService = minsUnitClientApiService;
    }

    public async Task<DataCommandClientResponse<DensityMeterMaintenancesApiResponseDto>> Handle(GetDensityMeterMaintenancesRequestCommand req, CancellationToken cancellationToken)
    {
        DensityMeterMaintenancesApiResponseDto result = await minsUnitClientApiService.GetDensityMeterMaintenances(req.MinsUnitId);
        // The fallback object sets only the error code; its other members keep whatever defaults
        // the DTO type gives them.
        if (result is null)
        {
            return new DataCommandClientResponse<DensityMeterMaintenancesApiResponseDto>()
            {
                Data = new DensityMeterMaintenancesApiResponseDto() { ErrorCode = "Fail" }
            };
        }

        return new DataCommandClientResponse<DensityMeterMaintenancesApiResponseDto>()
        {
            Data = result
        };
    }
}
