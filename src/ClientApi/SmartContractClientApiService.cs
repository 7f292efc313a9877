/*
 * Calls the IssueFcru, Fulfill and CreateHolder smart-contract endpoints of the API. Each method
 * posts one request DTO wrapping its arguments and parses the JSON reply. It runs the call through
 * the inherited Execute with a response preset to ErrorCode "Fail" and the relative path.
 */
using Zaldetor.Model.BuyerOrders;
using Zaldetor.Model.CreditClaims;
using Zaldetor.Model.Users;
using Zaldetor.Web.UI.Shared.Requests;
using Zaldetor.Web.UI.Shared.Requests.SmartContract;
using Zaldetor.Web.UI.Shared.Responses;
using Zaldetor.Web.UI.Shared.Responses.Base;
using Zaldetor.Web.UI.Shared.Responses.SmartContract;
using Flurl;
using Flurl.Http;
using Microsoft.Extensions.Logging;

namespace Zaldetor.Web.UI.Commons.Client.ClientApi;

public class SmartContractClientApiService:BaseClientApiService
{
    public SmartContractClientApiService(ILogger<SmartContractClientApiService> logger) : base(logger)
    {
    }

    /// <summary>
    /// Only this method returns a SmartContractApiResponseDto; the other two return the base
    /// ApiResponseDto.
    /// </summary>
    public async Task<SmartContractApiResponseDto> IssueFcru(CreditClaim creditClaim)
    {
        var requestUrl = "api/SmartContract/IssueFcru";

        return await Execute(async () =>
                await ApiUrl.BaseApiUrl
                    .AppendPathSegment(requestUrl)
                    .PostJsonAsync(new IssueFcruApiRequestDto { CreditClaim = creditClaim})
                    .ReceiveJson<SmartContractApiResponseDto>(),
            new SmartContractApiResponseDto { ErrorCode = "Fail" },
            requestUrl: requestUrl);
    }

    /// <summary>
    /// The caller's hostUrl is posted alongside the order in the same request body.
    /// </summary>
    public async Task<ApiResponseDto> FulfillBuyersOrder(BuyerOrder buyerOrder, string hostUrl)
    {
        var requestUrl = "api/SmartContract/Fulfill";
        return await Execute(async () =>
                await ApiUrl.BaseApiUrl
                    .AppendPathSegment(requestUrl)
                    .PostJsonAsync(new BuyerOrderApiRequestDto { BuyerOrder = buyerOrder, HostUrl = hostUrl})
                    .ReceiveJson<ApiResponseDto>(),
            new ApiResponseDto { ErrorCode = "Fail" },
            requestUrl: requestUrl);
    }

    /// <summary>
    /// Posts the buyer as the request DTO's buyer member, and nothing else is sent.
    /// </summary>
    public async Task<ApiResponseDto> CreateHolder(Buyer buyer)
    {
        var requestUrl = "api/SmartContract/CreateHolder";
        return await Execute(async () =>
                await ApiUrl.BaseApiUrl
                    .AppendPathSegment(requestUrl)
                    .PostJsonAsync(new CreateBuyerHolderAddressApiRequestDto { buyer = buyer})
                    .ReceiveJson<ApiResponseDto>(),
            new ApiResponseDto { ErrorCode = "Fail" },
            requestUrl: requestUrl);
    }
}
