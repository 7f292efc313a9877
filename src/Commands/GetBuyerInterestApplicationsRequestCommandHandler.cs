/*
 * Fetches one page of buyer interest applications by passing page, page size, search text and
 * country to the buyer API service's GetBuyerApplications. Unlike the cart handlers, it also
 * treats a reply whose IsSuccess is false as a failure.
 */
using Zaldetor.Web.UI.Commons.Client.ClientApi;
using Zaldetor.Web.UI.Shared.Responses;
using Zaldetor.Web.UI.Shared.Responses.Base;
using MediatR;
using Microsoft.AspNetCore.Components.Forms;

namespace Zaldetor.Web.UI.Commons.Client.Commands;

public class GetBuyerInterestApplicationsRequestCommandHandler : IRequestHandler<GetBuyerInterestApplicationsRequestCommand, DataCommandClientResponse<BuyerInterestApplicationsApiResponseDto>>
{
    private readonly BuyerClientApiService buyerClientApiService;

    public GetBuyerInterestApplicationsRequestCommandHandler(BuyerClientApiService buyerClientApiService)
    {
        this.buyerClientApiService = buyerClientApiService;
    }

    public async Task<DataCommandClientResponse<BuyerInterestApplicationsApiResponseDto>> Handle(GetBuyerInterestApplicationsRequestCommand req, CancellationToken cancellationToken)
    {
        var response = await buyerClientApiService.GetBuyerApplications(req.Page, req.PageSize, req.SearchText, req.Country);

        // A null reply and an unsuccessful one are both replaced by a fresh DTO whose only set
        // field is ErrorCode "Fail". Any error code or message from the server is dropped here.
        if (response == null || !response.IsSuccess)
        {
            return new DataCommandClientResponse<BuyerInterestApplicationsApiResponseDto>() { Data = new BuyerInterestApplicationsApiResponseDto() { ErrorCode = "Fail" } };
        }

        return new DataCommandClientResponse<BuyerInterestApplicationsApiResponseDto>() { Data = response };
    }
}
