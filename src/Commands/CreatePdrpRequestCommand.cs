/*
 * Creates a PDRP by passing the supplied ProjectDesignReviewPlan to the PDRP client service
 * through a MediatR handler. A null service result becomes a response whose Data holds ErrorCode
 * "Fail". Otherwise the service's PdrpApiResponseDto is returned unchanged as Data, so Data is
 * non-null on both paths.
 */
namespace Zaldetor.Web.UI.Commons.Client.Commands;

using Zaldetor.Model.Projects.PDRP;
using Zaldetor.Web.UI.Commons.Client.ClientApi;
using Zaldetor.Web.UI.Shared.Responses;
using Zaldetor.Web.UI.Shared.Responses.Base;
using MediatR;

public class CreatePdrpRequestCommand : IRequest<DataCommandClientResponse<PdrpApiResponseDto>>
{
    /// <summary>
    /// Required at construction; it is forwarded as the only argument to CreatePdrp.
    /// </summary>
    public required ProjectDesignReviewPlan Pdrp { get; set; }
}

public class CreatePdrpRequestCommandHandler : IRequestHandler<CreatePdrpRequestCommand, DataCommandClientResponse<PdrpApiResponseDto>>
{
    private readonly PdrpClientApiService pdrpClientApiService;

    public CreatePdrpRequestCommandHandler(PdrpClientApiService pdrpClientApiService)
    {
        this.pdrpClientApiService = pdrpClientApiService;
    }

    public async Task<DataCommandClientResponse<PdrpApiResponseDto>> Handle(CreatePdrpRequestCommand req, CancellationToken cancellationToken)
    {
        var response = await pdrpClientApiService.CreatePdrp(req.Pdrp);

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
