/*
 * Fetches calibration maintenance data for a single unit. The handler passes MinsUnitId to
 * CreditClaimClientApiService.GetCalibrationsMaintenance and wraps the reply in a
 * DataCommandClientResponse. A null reply becomes a CalibrationsMaintenanceApiResponseDto with
 * ErrorCode "Fail".
 */
using Zaldetor.Web.UI.Commons.Client.ClientApi;
using Zaldetor.Web.UI.Shared.Responses;
using Zaldetor.Web.UI.Shared.Responses.Base;
using MediatR;

namespace Zaldetor.Web.UI.Commons.Client.Commands;

public class GetCalibrationsMaintenanceRequestCommand : IRequest<DataCommandClientResponse<CalibrationsMaintenanceApiResponseDto>>
{
    /// <summary>
    /// Required here, unlike the nullable MinsUnitId on the calibration histories request, so the
    /// initializer must always supply it.
    /// </summary>
    public required string MinsUnitId {get;set;}
}

public class GetCalibrationsMaintenanceRequestCommandHandler : IRequestHandler<GetCalibrationsMaintenanceRequestCommand, DataCommandClientResponse<CalibrationsMaintenanceApiResponseDto>>
{
    private readonly CreditClaimClientApiService creditClaimClientApiService;

    public GetCalibrationsMaintenanceRequestCommandHandler(CreditClaimClientApiService creditClaimClientApiService)
    {
        this.creditClaimClientApiService = creditClaimClientApiService;
    }

    public async Task<DataCommandClientResponse<CalibrationsMaintenanceApiResponseDto>> Handle(GetCalibrationsMaintenanceRequestCommand req, CancellationToken cancellationToken)
    {
        var creditClaimApiResponseDto = await creditClaimClientApiService.GetCalibrationsMaintenance(req.MinsUnitId);

        // The "Fail" DTO keeps Data non-null for callers when the service returns nothing.
        if (creditClaimApiResponseDto is null)
        {
            return new DataCommandClientResponse<CalibrationsMaintenanceApiResponseDto>() {
                Data = new CalibrationsMaintenanceApiResponseDto() { ErrorCode = "Fail" }
            };
        }

        return new DataCommandClientResponse<CalibrationsMaintenanceApiResponseDto>() { Data = creditClaimApiResponseDto };
    }
}
