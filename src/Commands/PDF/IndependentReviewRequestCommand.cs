/*
 * Requests the independent review report from PDFClientApiService, passing the host URL and the
 * IsEnable flag straight through, and wraps the returned file DTO for MediatR callers.
 */
using Zaldetor.Web.UI.Commons.Client.ClientApi;
using Zaldetor.Web.UI.Shared.Responses;
using Zaldetor.Web.UI.Shared.Responses.Base;
using MediatR;

namespace Zaldetor.Web.UI.Commons.Client.Commands.PDF;

public class IndependentReviewRequestCommand : IRequest<DataCommandClientResponse<FileApiResponseDto>>
{
    public bool IsEnable { get; set; }

    /// <summary>
    /// The required modifier forces object initializers to set HostUrl, though it may still be null
    /// or empty; the handler forwards it without checking.
    /// </summary>
    public required string HostUrl { get; set; }
}

public class IndependentReviewRequestCommandHandler : IRequestHandler<IndependentReviewRequestCommand, DataCommandClientResponse<FileApiResponseDto>>
{
    private readonly PDFClientApiService pdfFClientApiService;

    public IndependentReviewRequestCommandHandler(PDFClientApiService pdfFClientApiService)
    {
        this.pdfFClientApiService = pdfFClientApiService;
    }

    public async Task<DataCommandClientResponse<FileApiResponseDto>> Handle(IndependentReviewRequestCommand req, CancellationToken cancellationToken)
    {
        var fileApiResponse = await pdfFClientApiService.IndependentReviewReport(req.HostUrl, req.IsEnable);
        // Null becomes a "Fail" DTO; otherwise the service's DTO is returned unchanged.
        if (fileApiResponse == null)
        {
            return new DataCommandClientResponse<FileApiResponseDto>()
            {
                Data = new FileApiResponseDto() { ErrorCode = "Fail" },
            };
        }

        return new DataCommandClientResponse<FileApiResponseDto>()
        {
            Data = fileApiResponse,
        };
    }
}
