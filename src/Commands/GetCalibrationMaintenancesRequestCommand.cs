/*
 * Requests calibration maintenance data for a single unit id through MediatR; the handler calls
 * the client API service and wraps its reply in DataCommandClientResponse. When the service
 * returns null, the handler builds a CalibrationMaintenancesApiResponseDto carrying ErrorCode
 * "Fail" instead, so callers read the outcome from ErrorCode rather than from a null Data.
 */
using Zaldetor.Web.UI.Commons.Client.ClientApi;
using Zaldetor.Web.UI.Shared.Responses.Base;
using Zaldetor.Web.UI.Shared.Responses;
using MediatR;

namespace Zaldetor.Web.UI.Commons.Client.Commands;
public class GetCalibrationMaintenancesRequestCommand : IRequest<DataCommandClientResponse<CalibrationMaintenancesApiResponseDto>>
{
    /// <summary>
    /// The unit id is the only value sent; an empty string is forwarded unchanged, since the
    /// handler does no validation.
    /// </summary>
    public required string MinsUnitId { get; set; }
}

public class GetCalibrationMaintenancesRequestCommandHandler : IRequestHandler<GetCalibrationMaintenancesRequestCommand, DataCommandClientResponse<CalibrationMaintenancesApiResponseDto>>
{
    private readonly MinsUnitClientApiService minsUnitClientApiService;

    public GetCalibrationMaintenancesRequestCommandHandler(MinsUnitClientApiService minsUnitClientApiService)
    {
        this.minsUnitClientApiService = minsUnitClientApiService;
    }

    public async Task<DataCommandClientResponse<CalibrationMaintenancesApiResponseDto>> Handle(GetCalibrationMaintenancesRequestCommand req, CancellationToken cancellationToken)
    {
        CalibrationMaintenancesApiResponseDto result = await minsUnitClientApiService.GetCalibrationMaintenances(req.MinsUnitId);
        if (result is null)
        {
            return new DataCommandClientResponse<CalibrationMaintenancesApiResponseDto>()
            {
                Data = new CalibrationMaintenancesApiResponseDto() { ErrorCode = "Fail" }
            };
        }

        return new DataCommandClientResponse<CalibrationMaintenancesApiResponseDto>()
        {
            Data = result
        };
    }
}
