/*
 * Loads the carbon intensity scores of one PDRP, identified by PdrpId, through the PDRP client
 * service and a MediatR handler. The handler makes one GetCarbonIntensityScores call. A null reply
 * becomes a CarbonIntensityScoresApiResponseDto with ErrorCode "Fail", and a non-null reply is
 * returned as Data unchanged. Unlike the paged command, this one sends no page or page size.
 */
namespace Zaldetor.Web.UI.Commons.Client.Commands;

using Zaldetor.Web.UI.Commons.Client.ClientApi;
using Zaldetor.Web.UI.Shared.Responses;
using Zaldetor.Web.UI.Shared.Responses.Base;
using MediatR;

public class GetCarbonIntensityScoresRequestCommand: IRequest<DataCommandClientResponse<CarbonIntensityScoresApiResponseDto>>
{
    /// <summary>
    /// Required; it is the only value sent to the service.
    /// </summary>
    public required string PdrpId { get; set; }
}

public class GetCarbonIntensityScoresRequestCommandHandler : IRequestHandler<GetCarbonIntensityScoresRequestCommand, DataCommandClientResponse<CarbonIntensityScoresApiResponseDto>>
{
    private readonly PdrpClientApiService pdrpClientApiService;

    public GetCarbonIntensityScoresRequestCommandHandler(PdrpClientApiService pdrpClientApiService)
    {
        this.pdrpClientApiService = pdrpClientApiService;
    }

    public async Task<DataCommandClientResponse<CarbonIntensityScoresApiResponseDto>> Handle(GetCarbonIntensityScoresRequestCommand req, CancellationToken cancellationToken)
    {
        var response = await pdrpClientApiService.GetCarbonIntensityScores(req.PdrpId);

        if (response == null)
        {
            return new DataCommandClientResponse<CarbonIntensityScoresApiResponseDto>()
            {
                Data = new CarbonIntensityScoresApiResponseDto()
                {
                    ErrorCode = "Fail"
                }
            };
        }

        return new DataCommandClientResponse<CarbonIntensityScoresApiResponseDto>()
        {
            Data = response
        };
    }
}
