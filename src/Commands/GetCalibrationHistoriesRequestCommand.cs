/*
 * Fetches calibration histories filtered by an optional unit id and three lists. The handler
 * forwards these filters to CreditClaimClientApiService.GetCalibrationHistories and wraps the
 * reply in a DataCommandClientResponse. A null reply is replaced by a
 * CalibrationHistoriesApiResponseDto with ErrorCode "Fail".
 */
using Zaldetor.Web.UI.Commons.Client.ClientApi;
using Zaldetor.Web.UI.Shared.Responses;
using Zaldetor.Web.UI.Shared.Responses.Base;
using MediatR;

namespace Zaldetor.Web.UI.Commons.Client.Commands;

public class GetCalibrationHistoriesRequestCommand : IRequest<DataCommandClientResponse<CalibrationHistoriesApiResponseDto>>
{
    /// <summary>
    /// MinsUnitId is optional and can reach the service as null. The three lists start empty rather
    /// than null, so an unset filter is sent as an empty list.
    /// </summary>
    public string? MinsUnitId {get;set;}
    public List<string> DetectorIds {get;set;} = new();
    public List<string> AreaElements {get;set;} = new();
    public List<string> FormulaElements {get;set;} = new();
}

public class GetCalibrationHistoriesRequestCommandHandler : IRequestHandler<GetCalibrationHistoriesRequestCommand, DataCommandClientResponse<CalibrationHistoriesApiResponseDto>>
{
    private readonly CreditClaimClientApiService creditClaimClientApiService;

    public GetCalibrationHistoriesRequestCommandHandler(CreditClaimClientApiService creditClaimClientApiService)
    {
        this.creditClaimClientApiService = creditClaimClientApiService;
    }

    public async Task<DataCommandClientResponse<CalibrationHistoriesApiResponseDto>> Handle(GetCalibrationHistoriesRequestCommand req, CancellationToken cancellationToken)
    {
        // The service takes AreaElements before DetectorIds, the reverse of their declaration
        // order above. Swapping these two arguments would send each list as the other filter.
        var creditClaimApiResponseDto = await creditClaimClientApiService.GetCalibrationHistories(req.MinsUnitId, req.AreaElements, req.DetectorIds, req.FormulaElements);

        if (creditClaimApiResponseDto is null) {
            return new DataCommandClientResponse<CalibrationHistoriesApiResponseDto>() {
                Data = new CalibrationHistoriesApiResponseDto() { ErrorCode = "Fail" }
            };
        }

        return new DataCommandClientResponse<CalibrationHistoriesApiResponseDto>() { Data = creditClaimApiResponseDto };
    }
}
