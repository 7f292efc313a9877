/*
 * Turns a buyer invoice request into a call to BuyerInvoicePdf and wraps the outcome for the
 * caller. The service result is returned as Data when present; a null result is replaced by a
 * FileApiResponseDto with ErrorCode "Fail".
 */
using Zaldetor.Web.UI.Commons.Client.ClientApi;
using Zaldetor.Web.UI.Shared.Responses;
using MediatR;
using Zaldetor.Web.UI.Shared.Responses.Base;

namespace Zaldetor.Web.UI.Commons.Client.Commands;
public class BuyerInvoicePdfRequestCommandHandler : IRequestHandler<BuyerInvoicePdfRequestCommand, DataCommandClientResponse<FileApiResponseDto>>
{
    private readonly PDFClientApiService pdfFClientApiService;
    public BuyerInvoicePdfRequestCommandHandler(PDFClientApiService pdfFClientApiService)
    {
        this.pdfFClientApiService = pdfFClientApiService;
    }

    public async Task<DataCommandClientResponse<FileApiResponseDto>> Handle(BuyerInvoicePdfRequestCommand req, CancellationToken cancellationToken)
    {
        // Arguments are positional, so their order must match BuyerInvoicePdf's parameters. An
        // exception from the service is not caught here and reaches the MediatR caller.
        var result = await pdfFClientApiService.BuyerInvoicePdf(req.Id, req.BuyerId, req.HostUrl, req.IsEnable);

        // The null case is the only one rewritten; any non-null result is passed through as it is.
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
