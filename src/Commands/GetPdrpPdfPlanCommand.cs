/*
 * Requests plan files from the PDF client service's PdrpPlan for a PDRP, identified by Id and
 * ProjectPeriodId, through a MediatR handler, and returns a FilesApiResponseDto. It extends the
 * by-claim command with a SaveFileToPdrp flag. A null result becomes a FilesApiResponseDto with
 * ErrorCode "Fail".
 */
namespace Zaldetor.Web.UI.Commons.Client.Commands;

using Zaldetor.Web.UI.Commons.Client.ClientApi;
using Zaldetor.Web.UI.Shared.Responses;
using Zaldetor.Web.UI.Shared.Responses.Base;
using MediatR;

public class PdrpPlanRequestCommand : IRequest<DataCommandClientResponse<FilesApiResponseDto>>
{
    public required string Id { get; set; }

    public required string ProjectPeriodId { get; set; }

    public required bool IsDraft { get; set; }

    public bool IsEnable { get; set; }

    /// <summary>
    /// Not required, so it is false unless set; it is sent as the last argument.
    /// </summary>
    public bool SaveFileToPdrp { get; set; }

    public required string HostUrl { get; set; }
}

public class PdrpPlanRequestCommandHandler : IRequestHandler<PdrpPlanRequestCommand, DataCommandClientResponse<FilesApiResponseDto>>
{
    private readonly PDFClientApiService pdfFClientApiService;

    public PdrpPlanRequestCommandHandler(PDFClientApiService pdfFClientApiService)
    {
        this.pdfFClientApiService = pdfFClientApiService;
    }

    public async Task<DataCommandClientResponse<FilesApiResponseDto>> Handle(PdrpPlanRequestCommand req, CancellationToken cancellationToken)
    {
        // HostUrl goes third, ahead of the three booleans. The strings Id, ProjectPeriodId and
        // HostUrl could be swapped without a compile error.
        var response = await pdfFClientApiService.PdrpPlan(req.Id, req.ProjectPeriodId, req.HostUrl, req.IsDraft, req.IsEnable, req.SaveFileToPdrp);

        if (response == null)
        {
            return new DataCommandClientResponse<FilesApiResponseDto>()
            {
                Data = new FilesApiResponseDto()
                {
                    ErrorCode = "Fail"
                }
            };
        }

        return new DataCommandClientResponse<FilesApiResponseDto>()
        {
            Data = response
        };
    }
}
