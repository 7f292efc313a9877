/*
 * Carries an area calculation and the unit id it belongs to through MediatR to a handler that
 * forwards both to the client API service and wraps the reply. The handler never returns a null
 * payload: a null reply from the service is replaced by a new response object whose ErrorCode is
 * "Fail", so callers can test ErrorCode instead of checking Data for null.
 */
using Zaldetor.Web.UI.Commons.Client.ClientApi;
using Zaldetor.Web.UI.Shared.Responses.Base;
using Zaldetor.Web.UI.Shared.Responses;
using MediatR;
using Zaldetor.Model.AreaCalculations;

namespace Zaldetor.Web.UI.Commons.Client.Commands;
/// <summary>
/// Both properties are required members, so an object initializer that omits either one does not
/// compile.
/// </summary>
public class CreateAreaCalculationRequestCommand : IRequest<DataCommandClientResponse<AreaCalculationApiResponseDto>>
{
    public required AreaCalculation AreaCalculation { get; set; }
    public required string MinsUnitId { get; set; }
}

public class CreateAreaCalculationRequestCommandHandler : IRequestHandler<CreateAreaCalculationRequestCommand, DataCommandClientResponse<AreaCalculationApiResponseDto>>
{
    private readonly MinsUnitClientApiService minsUnitClientApiService;

    public CreateAreaCalculationRequestCommandHandler(MinsUnitClientApiService minsUnitClientApiService)
    {
        this.minsUnitClientApiService = minsUnitClientApiService;
    }

    public async Task<DataCommandClientResponse<AreaCalculationApiResponseDto>> Handle(CreateAreaCalculationRequestCommand req, CancellationToken cancellationToken)
    {
        AreaCalculationApiResponseDto result = await minsUnitClientApiService.CreateAreaCalculationAsync(req.AreaCalculation, req.MinsUnitId);
        if (result is null)
        {
            return new DataCommandClientResponse<AreaCalculationApiResponseDto>()
            {
                Data = new AreaCalculationApiResponseDto() { ErrorCode = "Fail" }
            };
        }

        return new DataCommandClientResponse<AreaCalculationApiResponseDto>()
        {
            Data = result
        };
    }
}
