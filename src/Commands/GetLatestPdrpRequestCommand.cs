/*
 * Asks the PDRP client service's GetLatest for a PDRP keyed by a project id, through a MediatR
 * handler. The handler's only logic is a null check: a null service result becomes a
 * PdrpApiResponseDto with ErrorCode "Fail". A non-null result is returned as Data, so both paths
 * give a non-null Data.
 */
namespace Zaldetor.Web.UI.Commons.Client.Commands;

using Zaldetor.Web.UI.Commons.Client.ClientApi;
using Zaldetor.Web.UI.Shared.Responses;
using Zaldetor.Web.UI.Shared.Responses.Base;
using MediatR;

public class GetLatestPdrpRequestCommand : IRequest<DataCommandClientResponse<PdrpApiResponseDto>>
{
    /// <summary>
    /// This is a project id, not a PDRP id; it is passed straight to GetLatest.
    /// </summary>
    public required string ProjectId { get; set; }
}

public class GetLatestPdrpRequestCommandHandler : IRequestHandler<GetLatestPdrpRequestCommand, DataCommandClientResponse<PdrpApiResponseDto>>
{
    private readonly PdrpClientApiService pdrpClientApiService;

    public GetLatestPdrpRequestCommandHandler(PdrpClientApiService pdrpClientApiService)
    {
        this.pdrpClientApiService = pdrpClientApiService;
    }

    public async Task<DataCommandClientResponse<PdrpApiResponseDto>> Handle(GetLatestPdrpRequestCommand req, CancellationToken cancellationToken)
    {
        var response = await pdrpClientApiService.GetLatest(req.ProjectId);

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
