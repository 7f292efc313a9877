/*
 * Asks the PDRP client service to copy an existing PDRP and wraps the result for the UI through
 * MediatR, which routes the command to this handler by its IRequest result type. The handler makes
 * one CopyPdrp call. A null result becomes a PdrpApiResponseDto with ErrorCode "Fail", so Data is
 * non-null on both paths.
 */
namespace Zaldetor.Web.UI.Commons.Client.Commands;

using Zaldetor.Web.UI.Commons.Client.ClientApi;
using Zaldetor.Web.UI.Shared.Responses;
using Zaldetor.Web.UI.Shared.Responses.Base;
using MediatR;

public class CopyPdrpRequestCommand : IRequest<DataCommandClientResponse<PdrpApiResponseDto>>
{
    /// <summary>
    /// Required, so every object initializer must set it; it is the only value sent to CopyPdrp.
    /// </summary>
    public required string OldPdrpId { get; set; }
}

public class CopyPdrpRequestCommandHandler : IRequestHandler<CopyPdrpRequestCommand, DataCommandClientResponse<PdrpApiResponseDto>>
{
    private readonly PdrpClientApiService pdrpClientApiService;

    public CopyPdrpRequestCommandHandler(PdrpClientApiService pdrpClientApiService)
    {
        this.pdrpClientApiService = pdrpClientApiService;
    }

    public async Task<DataCommandClientResponse<PdrpApiResponseDto>> Handle(CopyPdrpRequestCommand req, CancellationToken cancellationToken)
    {
        var response = await pdrpClientApiService.CopyPdrp(req.OldPdrpId);

        if (response == null)
        {
            return new DataCommandClientResponse<PdrpApiResponseDto>()
            {
                Data = new PdrpApiResponseDto()
                {
                    ErrorCode = "Fail"
                }
            };
        }

        return new DataCommandClientResponse<PdrpApiResponseDto>()
        {
            Data = response
        };
    }
}
