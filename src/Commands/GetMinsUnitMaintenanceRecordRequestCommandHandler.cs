/*
 * Handles the unit maintenance record request by passing its four properties, in order, to
 * GetMinsUnitMaintenanceRecord on PDFClientApiService and wrapping the FileApiResponseDto. A null
 * result is replaced by a FileApiResponseDto with ErrorCode "Fail", so the caller always gets a
 * non-null Data.
 */
using Zaldetor.Web.UI.Commons.Client.ClientApi;
using Zaldetor.Web.UI.Shared.Responses;
using MediatR;
using Zaldetor.Web.UI.Shared.Responses.Base;

namespace Zaldetor.Web.UI.Commons.Client.Commands;
public class GetMinsUnitMaintenanceRecordRequestCommandHandler : IRequestHandler<GetMinsUnitMaintenanceRecordRequestCommand, DataCommandClientResponse<FileApiResponseDto>>
{
    private readonly PDFClientApiService pdfClientApiService;
    public GetMinsUnitMaintenanceRecordRequestCommandHandler(PDFClientApiService pdfClientApiService)
    {
        this.pdfClientApiService = pdfClientApiService;
    }

    public async Task<DataCommandClientResponse<FileApiResponseDto>> Handle(GetMinsUnitMaintenanceRecordRequestCommand req, CancellationToken cancellationToken)
    {
        // An exception from the service is not caught here and reaches the caller of Send.
        var result = await pdfClientApiService.GetMinsUnitMaintenanceRecord(req.MinsUnitRecord, req.MinsUnitName, req.BaseUri, req.IsEnable);

        if (result == null)
        {
            var commandResponse = new DataCommandClientResponse<FileApiResponseDto>
            {
                Data = new FileApiResponseDto
                {
                    ErrorCode = "Fail"
                }
            };
            return commandResponse;
        }
        else
        {
            var commandResponse = new DataCommandClientResponse<FileApiResponseDto>
            {
                Data = result
            };
            return commandResponse;
        }
    }
}
