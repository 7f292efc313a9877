/*
 * Requests a file for a GPS maintenance record from the PDF client service through MediatR. The
 * command carries the record, a unit name, a base URI and an IsEnable flag. None of them is marked
 * required, so an unset record or string is null and IsEnable is false when forwarded. The handler
 * turns a null FileApiResponseDto into one with ErrorCode "Fail".
 */
namespace Zaldetor.Web.UI.Commons.Client.Commands;

using Zaldetor.Model.MinsUnit.GPSs;
using Zaldetor.Web.UI.Commons.Client.ClientApi;
using Zaldetor.Web.UI.Shared.Responses;
using Zaldetor.Web.UI.Shared.Responses.Base;
using MediatR;

public class GPSMaintenanceRecordRequestCommand : IRequest<DataCommandClientResponse<FileApiResponseDto>>, IBaseRequest
{
    public GPSMaintenanceRecord GPSMaintenance { get; set; }
    public string MinsUnitName { get; set; }
    public string BaseUri { get; set; }
    public bool IsEnable { get; set; }
}

public class GPSMaintenanceRecordRequestCommandHandler : IRequestHandler<GPSMaintenanceRecordRequestCommand, DataCommandClientResponse<FileApiResponseDto>>
{
    private readonly PDFClientApiService pdfClientApiService;

    public GPSMaintenanceRecordRequestCommandHandler(PDFClientApiService pdfClientApiService)
    {
        this.pdfClientApiService = pdfClientApiService;
    }

    public async Task<DataCommandClientResponse<FileApiResponseDto>> Handle(GPSMaintenanceRecordRequestCommand req, CancellationToken cancellationToken)
    {
        // All four values go to the service in one call; this handler does not validate any of
        // them.
        var response = await pdfClientApiService.GetGPSMaintenanceRecord(req.GPSMaintenance, req.MinsUnitName, req.BaseUri, req.IsEnable);

        if (response == null)
        {
            return new DataCommandClientResponse<FileApiResponseDto>()
            {
                Data = new FileApiResponseDto()
                {
                    ErrorCode = "Fail"
                }
            };
        }

        return new DataCommandClientResponse<FileApiResponseDto>()
        {
            Data = response
        };
    }
}
