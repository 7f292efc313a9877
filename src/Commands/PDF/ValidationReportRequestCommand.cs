/*
 * Asks PDFClientApiService for a validation report on one credit claim, forwarding the host URL
 * and the IsEnable flag, and wraps the result DTO for MediatR callers.
 */
using Zaldetor.Model.CreditClaims;
using Zaldetor.Web.UI.Commons.Client.ClientApi;
using Zaldetor.Web.UI.Shared.Responses;
using Zaldetor.Web.UI.Shared.Responses.Base;
using MediatR;

namespace Zaldetor.Web.UI.Commons.Client.Commands.PDF;

public class ValidationReportRequestCommand : IRequest<DataCommandClientResponse<ValidationReportApiResponseDto>>
{
    /// <summary>
    /// CreditClaim and HostUrl must both be set in object initializers, while IsEnable stays false
    /// when left out.
    /// </summary>
    public required CreditClaim CreditClaim { get; set; }

    public bool IsEnable { get; set; }

    public required string HostUrl { get; set; }
}

public class ValidationReportRequestCommandHandler : IRequestHandler<ValidationReportRequestCommand, DataCommandClientResponse<ValidationReportApiResponseDto>>
{
    private readonly PDFClientApiService pdfFClientApiService;

    public ValidationReportRequestCommandHandler(PDFClientApiService pdfFClientApiService)
    {
        this.pdfFClientApiService = pdfFClientApiService;
    }

    public async Task<DataCommandClientResponse<ValidationReportApiResponseDto>> Handle(ValidationReportRequestCommand req, CancellationToken cancellationToken)
    {
        var fileApiResponse = await pdfFClientApiService.ValidationReport(req.HostUrl, req.CreditClaim, req.IsEnable);
        // A null result is swapped for a "Fail" DTO, so callers can read Data.ErrorCode without a
        // null check; a non-null DTO is passed on as received.
        if (fileApiResponse == null)
        {
            return new DataCommandClientResponse<ValidationReportApiResponseDto>()
            {
                Data = new ValidationReportApiResponseDto() { ErrorCode = "Fail" },
            };
        }

        return new DataCommandClientResponse<ValidationReportApiResponseDto>()
        {
            Data = fileApiResponse,
        };
    }
}
