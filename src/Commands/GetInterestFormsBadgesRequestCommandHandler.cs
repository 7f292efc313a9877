/*
 * Fetches interest form badge data from the buyer API service's GetInterestFormsBadges and wraps
 * it in a DataCommandClientResponse.
 */
using Zaldetor.Web.UI.Commons.Client.ClientApi;
using Zaldetor.Web.UI.Shared.Responses;
using Zaldetor.Web.UI.Shared.Responses.Base;
using MediatR;
using Microsoft.AspNetCore.Components.Forms;

namespace Zaldetor.Web.UI.Commons.Client.Commands;

public class GetInterestFormsBadgesRequestCommandHandler : IRequestHandler<GetInterestFormsBadgesRequestCommand, DataCommandClientResponse<InterestFormsBadgesApiResponseDto>>
{
    private readonly BuyerClientApiService buyerClientApiService;

    public GetInterestFormsBadgesRequestCommandHandler(BuyerClientApiService buyerClientApiService)
    {
        this.buyerClientApiService = buyerClientApiService;
    }

    public async Task<DataCommandClientResponse<InterestFormsBadgesApiResponseDto>> Handle(GetInterestFormsBadgesRequestCommand req, CancellationToken cancellationToken)
    {
        var response = await buyerClientApiService.GetInterestFormsBadges();

        // A null reply and one with IsSuccess false are treated alike. Both give a new
        // InterestFormsBadgesApiResponseDto whose only set field is ErrorCode "Fail", so any error
        // code or message from the server is not passed on.
        if (response == null || !response.IsSuccess)
        {
            return new DataCommandClientResponse<InterestFormsBadgesApiResponseDto>() { Data = new InterestFormsBadgesApiResponseDto() { ErrorCode = "Fail" } };
        }

        return new DataCommandClientResponse<InterestFormsBadgesApiResponseDto>() { Data = response };
    }
}
