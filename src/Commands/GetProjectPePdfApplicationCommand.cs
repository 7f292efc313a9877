/*
 * Requests an application file from the PDF client service's ApplicationPDF for a given Id and
 * ProjectId, through a MediatR handler, and returns a FilePinApiResponseDto. Id, ProjectId and
 * HostUrl are required; IsEnable and SignatureBase64 are optional. A null service result is
 * replaced by a FilePinApiResponseDto with ErrorCode "Fail".
 */
namespace Zaldetor.Web.UI.Commons.Client.Commands;

using Zaldetor.Web.UI.Commons.Client.ClientApi;
using Zaldetor.Web.UI.Shared.Responses;
using Zaldetor.Web.UI.Shared.Responses.Base;
using MediatR;

public class ProjectApplicationRequestCommand : IRequest<DataCommandClientResponse<FilePinApiResponseDto>>
{
    public required string Id { get; set; }

    public required string ProjectId { get; set; }

    public bool IsEnable { get; set; }

    public required string HostUrl { get; set; }

    /// <summary>
    /// Optional; null when not set, and passed on as null.
    /// </summary>
    public string SignatureBase64 { get; set; }
}

public class ProjectApplicationRequestCommandHandler : IRequestHandler<ProjectApplicationRequestCommand, DataCommandClientResponse<FilePinApiResponseDto>>
{
    private readonly PDFClientApiService pdfFClientApiService;

    public ProjectApplicationRequestCommandHandler(PDFClientApiService pdfFClientApiService)
    {
        this.pdfFClientApiService = pdfFClientApiService;
    }

    public async Task<DataCommandClientResponse<FilePinApiResponseDto>> Handle(ProjectApplicationRequestCommand req, CancellationToken cancellationToken)
    {
        // HostUrl goes third, before IsEnable and the signature; the three leading strings would
        // compile in any order.
        var response = await pdfFClientApiService.ApplicationPDF(req.Id, req.ProjectId, req.HostUrl, req.IsEnable, req.SignatureBase64);

        if (response == null)
        {
            return new DataCommandClientResponse<FilePinApiResponseDto>()
            {
                Data = new FilePinApiResponseDto()
                {
                    ErrorCode = "Fail"
                }
            };
        }

        return new DataCommandClientResponse<FilePinApiResponseDto>()
        {
            Data = response
        };
    }
}
