/*
 * Fetches one buyer interest application by its id through BuyerClientApiService and hands it back
 * to MediatR callers inside a DataCommandClientResponse.
 */
using Zaldetor.Web.UI.Commons.Client.ClientApi;
using Zaldetor.Web.UI.Shared.Responses;
using Zaldetor.Web.UI.Shared.Responses.Base;
using MediatR;

namespace Zaldetor.Web.UI.Commons.Client.Commands.BuyerOnboarding;

public class GetBuyerInterestApplicationRequestCommand : IRequest<DataCommandClientResponse<BuyerInterestApplicationApiResponseDto>>
{
    public string ApplicationId { get; set; }
}

public class GetBuyerApplicationRequestCommandHandler : IRequestHandler<GetBuyerInterestApplicationRequestCommand, DataCommandClientResponse<BuyerInterestApplicationApiResponseDto>>
{
    private readonly BuyerClientApiService buyerClientApiService;

    public GetBuyerApplicationRequestCommandHandler(BuyerClientApiService buyerClientApiService)
    {
        this.buyerClientApiService = buyerClientApiService;
    }

    public async Task<DataCommandClientResponse<BuyerInterestApplicationApiResponseDto>> Handle(GetBuyerInterestApplicationRequestCommand req, CancellationToken cancellationToken)
    {
        var apiResponse = await buyerClientApiService.GetBuyerApplication(req.ApplicationId);
        // A null result is replaced by a fresh DTO with ErrorCode "Fail", so Data is never null
        // for the caller. A non-null result passes through untouched, even when it already carries
        // its own error code.
        if (apiResponse == null)
        {
            return new DataCommandClientResponse<BuyerInterestApplicationApiResponseDto>()
            {
                Data = new BuyerInterestApplicationApiResponseDto() { ErrorCode = "Fail" },
            };
        }

        return new DataCommandClientResponse<BuyerInterestApplicationApiResponseDto>()
        {
            Data = apiResponse,
        };
    }
}
