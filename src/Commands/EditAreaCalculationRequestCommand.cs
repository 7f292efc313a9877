/*
 * Passes an edited area calculation, its unit id and a maintenance record through MediatR to the
 * client API service's edit call, then wraps the reply. A null reply is turned into an
 * ApiResponseDto with ErrorCode "Fail", so Data is never null on return.
 */
using Zaldetor.Web.UI.Commons.Client.ClientApi;
using Zaldetor.Web.UI.Shared.Responses.Base;
using Zaldetor.Web.UI.Shared.Responses;
using MediatR;
using Zaldetor.Model.AreaCalculations;

namespace Zaldetor.Web.UI.Commons.Client.Commands;
public class EditAreaCalculationRequestCommand : IRequest<DataCommandClientResponse<ApiResponseDto>>
{
    public required AreaCalculation AreaCalculation { get; set; }
    public required string MinsUnitId { get; set; }
    /// <summary>
    /// Unlike the other two properties this one is neither required nor initialized, so if the
    /// sender leaves it unset it reaches the service as null.
    /// </summary>
    public AreaCalculationMaintenanceRecord AreaCalculationMaintenance { get; set; }
}

public class EditAreaCalculationRequestCommandHandler : IRequestHandler<EditAreaCalculationRequestCommand, DataCommandClientResponse<ApiResponseDto>>
{
    private readonly MinsUnitClientApiService minsUnitClientApiService;

    public EditAreaCalculationRequestCommandHandler(MinsUnitClientApiService minsUnitClientApiService)
    {
        this.minsUnitClientApiService = minsUnitClientApiService;
    }

    public async Task<DataCommandClientResponse<ApiResponseDto>> Handle(EditAreaCalculationRequestCommand req, CancellationToken cancellationToken)
    {
        ApiResponseDto result = await minsUnitClientApiService.EditAreaCalculationAsync(req.AreaCalculation, req.MinsUnitId, req.AreaCalculationMaintenance);
        // Only a null reply triggers the fallback; a non-null reply is returned as it is.
        if (result is null)
        {
            return new DataCommandClientResponse<ApiResponseDto>()
            {
                Data = new ApiResponseDto() { ErrorCode = "Fail" }
            };
        }

        return new DataCommandClientResponse<ApiResponseDto>()
        {
            Data = result
        };
    }
}
