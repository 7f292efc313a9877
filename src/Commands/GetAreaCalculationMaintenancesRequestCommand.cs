/*
 * Fetches area calculation maintenance data for one element of a unit by sending both strings
 * through MediatR to the client API service. The handler's result always has Data set: the
 * service's reply, or a new AreaCalculationMaintenancesApiResponseDto with ErrorCode "Fail" when
 * the reply is null.
 */
using Zaldetor.Web.UI.Commons.Client.ClientApi;
using Zaldetor.Web.UI.Shared.Responses.Base;
using Zaldetor.Web.UI.Shared.Responses;
using MediatR;

namespace Zaldetor.Web.UI.Commons.Client.Commands;
public class GetAreaCalculationMaintenancesRequestCommand : IRequest<DataCommandClientResponse<AreaCalculationMaintenancesApiResponseDto>>
{
    /// <summary>
    /// Both strings are required members, so an initializer that omits either does not compile;
    /// nothing here checks them for empty values, which are forwarded as they are.
    /// </summary>
    public required string Element { get; set; }
    public required string MinsUnitId { get; set; }
}

public class GetAreaCalculationMaintenancesRequestCommandHandler : IRequestHandler<GetAreaCalculationMaintenancesRequestCommand, DataCommandClientResponse<AreaCalculationMaintenancesApiResponseDto>>
{
    private readonly MinsUnitClientApiService minsUnitClientApiService;

    public GetAreaCalculationMaintenancesRequestCommandHandler(MinsUnitClientApiService minsUnitClientApiService)
    {
        this.minsUnitClientApiService = minsUnitClientApiService;
    }

    public async Task<DataCommandClientResponse<AreaCalculationMaintenancesApiResponseDto>> Handle(GetAreaCalculationMaintenancesRequestCommand req, CancellationToken cancellationToken)
    {
        AreaCalculationMaintenancesApiResponseDto result = await minsUnitClientApiService.GetAreaCalculationMaintenances(req.Element, req.MinsUnitId);
        if (result is null)
        {
            return new DataCommandClientResponse<AreaCalculationMaintenancesApiResponseDto>()
            {
                Data = new AreaCalculationMaintenancesApiResponseDto() { ErrorCode = "Fail" }
            };
        }

        return new DataCommandClientResponse<AreaCalculationMaintenancesApiResponseDto>()
        {
            Data = result
        };
    }
}
