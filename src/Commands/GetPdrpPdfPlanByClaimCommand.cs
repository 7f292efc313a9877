/*
 * Requests a single file from the PDF client service's PdrpPlanByClaim for a PDRP, identified by
 * Id and ProjectPeriodId, through a MediatR handler. IsDraft and HostUrl must be set at
 * construction, while IsEnable defaults to false. A null service result is replaced by a
 * FileApiResponseDto with ErrorCode "Fail".
 */
namespace Zaldetor.Web.UI.Commons.Client.Commands;

using Zaldetor.Web.UI.Commons.Client.ClientApi;
using Zaldetor.Web.UI.Shared.Responses;
using Zaldetor.Web.UI.Shared.Responses.Base;
using MediatR;

public class PdrpPlanByClaimRequestCommand : IRequest<DataCommandClientResponse<FileApiResponseDto>>
{
    public required string Id { get; set; }

    public required string ProjectPeriodId { get; set; }

    public required bool IsDraft { get; set; }

    public bool IsEnable { get; set; }

    public required string HostUrl { get; set; }
}

public class PdrpPlanByClaimRequestCommandHandler : IRequestHandler<PdrpPlanByClaimRequestCommand, DataCommandClientResponse<FileApiResponseDto>>
{
    private readonly PDFClientApiService pdfFClientApiService;

    public PdrpPlanByClaimRequestCommandHandler(PDFClientApiService pdfFClientApiService)
    {
        this.pdfFClientApiService = pdfFClientApiService;
    }

    public async Task<DataCommandClientResponse<FileApiResponseDto>> Handle(PdrpPlanByClaimRequestCommand req, CancellationToken cancellationToken)
    {
        // HostUrl is passed third, before IsDraft and IsEnable, unlike the property order. Id,
        // ProjectPeriodId and HostUrl are all strings, so a misordered call would still compile.
        var response = await pdfFClientApiService.PdrpPlanByClaim(req.Id, req.ProjectPeriodId, req.HostUrl, req.IsDraft, req.IsEnable);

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
