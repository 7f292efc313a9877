/*
 * Sends an edited calibration certificate, its unit id and an optional maintenance record through
 * MediatR to the client API service's calibration edit call. The handler wraps whatever comes
 * back, replacing a null reply with an ApiResponseDto whose ErrorCode is "Fail".
 */
using Zaldetor.Web.UI.Commons.Client.ClientApi;
using Zaldetor.Web.UI.Shared.Responses.Base;
using Zaldetor.Web.UI.Shared.Responses;
using MediatR;
using Zaldetor.Model.MinsUnit.CalibrationCertificates;

namespace Zaldetor.Web.UI.Commons.Client.Commands;
public class EditCalibrationRequestCommand : IRequest<DataCommandClientResponse<ApiResponseDto>>
{
    public required CalibrationCertificate Calibration { get; set; }
    public required string MinsUnitId { get; set; }
    /// <summary>
    /// Not marked required and given no initializer, so when the sender omits it the service
    /// receives null for the maintenance record.
    /// </summary>
    public CalibrationCertificateMaintenanceRecord CalibrationMaintenance { get; set; }
}

public class EditCalibrationRequestCommandHandler : IRequestHandler<EditCalibrationRequestCommand, DataCommandClientResponse<ApiResponseDto>>
{
    private readonly MinsUnitClientApiService minsUnitClientApiService;

    public EditCalibrationRequestCommandHandler(MinsUnitClientApiService minsUnitClientApiService)
    {
        this.minsUnitClientApiService = minsUnitClientApiService;
    }

    public async Task<DataCommandClientResponse<ApiResponseDto>> Handle(EditCalibrationRequestCommand req, CancellationToken cancellationToken)
    {
        ApiResponseDto result = await minsUnitClientApiService.EditCalibrationAsync(req.Calibration, req.MinsUnitId, req.CalibrationMaintenance);
        // A non-null reply, even one reporting its own error, skips this branch and is wrapped
        // unchanged.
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
