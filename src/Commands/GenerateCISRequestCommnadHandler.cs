/*
 * Handles GenerateCISRequestCommnad by passing all eight of its properties to CISPdf on
 * PDFClientApiService and wrapping the FileApiResponseDto. A null result is turned into a
 * FileApiResponseDto with ErrorCode "Fail", so Data is always set.
 */
using Zaldetor.Web.UI.Commons.Client.ClientApi;
using Zaldetor.Web.UI.Shared.Responses;
using MediatR;
using Zaldetor.Web.UI.Shared.Responses.Base;

namespace Zaldetor.Web.UI.Commons.Client.Commands;
public class GenerateCISRequestCommnadHandler : IRequestHandler<GenerateCISRequestCommnad, DataCommandClientResponse<FileApiResponseDto>>
{
    private readonly PDFClientApiService pdfFClientApiService;
    public GenerateCISRequestCommnadHandler(PDFClientApiService pdfFClientApiService)
    {
        this.pdfFClientApiService = pdfFClientApiService;
    }

    public async Task<DataCommandClientResponse<FileApiResponseDto>> Handle(GenerateCISRequestCommnad req, CancellationToken cancellationToken)
    {
        // Arguments are positional, so their order must match CISPdf's parameters; ProductQuantity
        // can be null here.
        var result = await pdfFClientApiService.CISPdf(req.ProjectId, req.ProjectPeriodId, req.PdrpId, req.ProductName, req.HostUrl, req.IsEnable, req.IsCrop, req.ProductQuantity);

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
