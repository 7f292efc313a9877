/*
 * Requests a file through the PDF client service's MrvPDF for a given Id and ProjectId, using a
 * MediatR handler. Id, ProjectId and HostUrl are required. IsEnable defaults to false and
 * SignatureBase64 to null when not set, and both are forwarded as they are. A null service result
 * becomes a FileApiResponseDto with ErrorCode "Fail".
 */
namespace Zaldetor.Web.UI.Commons.Client.Commands;

using Zaldetor.Web.UI.Commons.Client.ClientApi;
using Zaldetor.Web.UI.Shared.Responses;
using Zaldetor.Web.UI.Shared.Responses.Base;
using MediatR;

public class MrvContractRequestCommand : IRequest<DataCommandClientResponse<FileApiResponseDto>>
{
    public required string Id { get; set; }

    public required string ProjectId { get; set; }

    public required string HostUrl { get; set; }

    public bool IsEnable { get; set; }

    /// <summary>
    /// Not required; when left unset, MrvPDF receives null for the signature.
    /// </summary>
    public string SignatureBase64 { get; set; }
}

public class MrvContractRequestCommandHandler : IRequestHandler<MrvContractRequestCommand, DataCommandClientResponse<FileApiResponseDto>>
{
    private readonly PDFClientApiService pdfFClientApiService;

    public MrvContractRequestCommandHandler(PDFClientApiService pdfFClientApiService)
    {
        this.pdfFClientApiService = pdfFClientApiService;
    }

    public async Task<DataCommandClientResponse<FileApiResponseDto>> Handle(MrvContractRequestCommand req, CancellationToken cancellationToken)
    {
        var response = await pdfFClientApiService.MrvPDF(req.Id, req.ProjectId, req.HostUrl, req.IsEnable, req.SignatureBase64);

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
