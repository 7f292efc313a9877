/*
 * Handles the area calculation maintenance request by passing its four properties, in order, to
 * PDFClientApiService and wrapping what comes back in a DataCommandClientResponse. A null result
 * becomes a FileApiResponseDto whose ErrorCode is "Fail", so Data is never null for the caller.
 */
using Zaldetor.Web.UI.Commons.Client.ClientApi;
using Zaldetor.Web.UI.Shared.Responses;
using MediatR;
using Zaldetor.Web.UI.Shared.Responses.Base;

namespace Zaldetor.Web.UI.Commons.Client.Commands;
public class AreaCalculationMaintenanceRecordRequestCommandHandler : IRequestHandler<AreaCalculationMaintenanceRecordRequestCommand, DataCommandClientResponse<FileApiResponseDto>>
{
    /// <summary>
    /// Set once by dependency injection; the handler keeps no other state between requests.
    /// </summary>
    private readonly PDFClientApiService pdfClientApiService;
    public AreaCalculationMaintenanceRecordRequestCommandHandler(PDFClientApiService pdfClientApiService)
    {
        this.pdfClientApiService = pdfClientApiService;
    }

    public async Task<DataCommandClientResponse<FileApiResponseDto>> Handle(AreaCalculationMaintenanceRecordRequestCommand req, CancellationToken cancellationToken)
    {
        var result = await pdfClientApiService.GetAreaCalculationMaintenanceRecord(req.AreaCalculationMaintenance, req.MinsUnitName, req.BaseUri, req.IsEnable);

        // Example: a null from the service gives the caller Data.ErrorCode equal to "Fail" rather
        // than a null Data.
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
