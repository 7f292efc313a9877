/*
 * Wraps the buyer-cart and buyer-order endpoints of an HTTP API in typed async calls for the UI.
 * Each method builds a relative URL from a constant path and adds either query parameters or a
 * JSON body. It then hands the request as a lambda to the inherited Execute, together with a
 * response object preset with ErrorCode "Fail" and the path. Reads put their arguments in the
 * query string, while saving a cart, updating an order and issuing an invoice post a request DTO
 * as JSON. The same "api/buyer-cart" path serves reading, saving and deleting a cart, told apart
 * only by the HTTP verb.
 */
using Zaldetor.Model.BuyerCarts;
using Zaldetor.Model.BuyerOrders;
using Zaldetor.Web.UI.Shared.Requests;
using Zaldetor.Web.UI.Shared.Responses;
using Zaldetor.Web.UI.Shared.Responses.Base;
using Flurl;
using Flurl.Http;
using Microsoft.Extensions.Logging;

namespace Zaldetor.Web.UI.Commons.Client.ClientApi;

public class BuyerCartClientApiService : BaseClientApiService
{
    public BuyerCartClientApiService(ILogger<BuyerCartClientApiService> logger) : base(logger)
    {
    }

    /// <summary>
    /// Fetches one cart selected by project period, part and token type with a GET request.
    /// </summary>
    public async Task<BuyerCartApiResponseDto> GetAsync(string projectPeriodId, string partId, string tokenType)
    {
        const string requestUrl = "api/buyer-cart";
        
        // The property names of this anonymous object become the query keys as written. With
        // NullValueHandling.Remove a null argument drops its key, so projectPeriodId "p1", partId
        // null and tokenType "t" give "api/buyer-cart?project_period_id=p1&token_type=t".
        var inputQueryParams = new
        {
            project_period_id = projectPeriodId,
            part_id = partId,
            token_type = tokenType
        };
        
        // Starting from an empty string leaves the URL relative, so only the path and query are
        // set here. The second argument is the response object preset with ErrorCode "Fail" that
        // Execute receives along with the lambda, and the path is passed again as the last
        // argument.
        var buyerCartApiResponseDto  = await Execute(async () => await "".AppendPathSegment(requestUrl)
                .SetQueryParams(inputQueryParams, NullValueHandling.Remove)
                .GetJsonAsync<BuyerCartApiResponseDto>(),
            new BuyerCartApiResponseDto
            {
                ErrorCode = "Fail"
            }, null, requestUrl);

        return buyerCartApiResponseDto;
    }
    

    /// <summary>
    /// Starts checkout for a buyer with a GET request whose query carries only buyer_id.
    /// </summary>
    public async Task<ApiResponseDto> CheckoutAsync(string buyerId)
    {
        const string requestUrl = "api/buyer-cart/checkout";

        var inputQueryParams = new
        {
            buyer_id = buyerId,
        };

        var responseDto = await Execute(async () => await "".AppendPathSegment(requestUrl)
                .SetQueryParams(inputQueryParams, NullValueHandling.Remove)
                .GetJsonAsync<ApiResponseDto>(),
            new ApiResponseDto
            {
                ErrorCode = "Fail"
            }, null, requestUrl);

        return responseDto;
    }
    
    /// <summary>
    /// Removes a cart entry by id and buyer with HTTP DELETE on the same path that GetAsync reads
    /// from and SaveAsync posts to.
    /// </summary>
    public async Task<ApiResponseDto> DeleteAsync(string id, string buyerId)
    {
        const string requestUrl = "api/buyer-cart";

        var inputQueryParams = new
        {
            id,
            buyer_id = buyerId
        };

        var responseDto = await Execute(async () =>
            {
                // The DELETE is awaited to get the response, whose body is then parsed as
                // ApiResponseDto in a second await.
                var response = await "".AppendPathSegment(requestUrl)
                    .SetQueryParams(inputQueryParams, NullValueHandling.Remove)
                    .DeleteAsync();

                return await response.GetJsonAsync<ApiResponseDto>();
            },
            new ApiResponseDto
            {
                ErrorCode = "Fail"
            }, null, requestUrl);

        return responseDto;
    }
    
    /// <summary>
    /// Lists the carts of one buyer, using a different path from GetAsync and the plural
    /// BuyerCartsApiResponseDto as its result type.
    /// </summary>
    public async Task<BuyerCartsApiResponseDto> GetCartsByBuyerAsync(string buyerId)
    {
        const string requestUrl = "api/buyer-carts-by-buyer";
        
        var inputQueryParams = new
        {
            buyer_id = buyerId
        };
        
        var buyerCartApiResponseDto  = await Execute(async () => await "".AppendPathSegment(requestUrl)
                .SetQueryParams(inputQueryParams, NullValueHandling.Remove)
                .GetJsonAsync<BuyerCartsApiResponseDto>(),
            new BuyerCartsApiResponseDto
            {
                ErrorCode = "Fail"
            }, null, requestUrl);

        return buyerCartApiResponseDto;
    }
    
    /// <summary>
    /// Lists a buyer's orders, sent under the buyer_id query key.
    /// </summary>
    public async Task<BuyerOrdersApiResponseDto> GetBuyerOrdersAsync(string buyerId)
    {
        const string requestUrl = "api/buyer-orders-by-buyer";

        var inputQueryParams = new
        {
            buyer_id = buyerId
        };
        
        var buyerOrdersApiResponseDto = await Execute(async () => await "".AppendPathSegment(requestUrl)
                .SetQueryParams(inputQueryParams, NullValueHandling.Remove)
                .GetJsonAsync<BuyerOrdersApiResponseDto>(),
            new BuyerOrdersApiResponseDto
            {
                ErrorCode = "Fail"
            }, null, requestUrl);

        return buyerOrdersApiResponseDto;
    }
    
    /// <summary>
    /// Has the same shape as GetBuyerOrdersAsync but filters by project period instead of buyer.
    /// The path segment "buyer-orders-by-projectPeriod" keeps its mixed case.
    /// </summary>
    public async Task<BuyerOrdersApiResponseDto> GetBuyerOrdersByProjectPeriodAsync(string projectPeriodId)
    {
        const string requestUrl = "api/buyer-orders-by-projectPeriod";

        var inputQueryParams = new
        {
            project_period_id = projectPeriodId
        };
        
        var buyerOrdersApiResponseDto = await Execute(async () => await "".AppendPathSegment(requestUrl)
                .SetQueryParams(inputQueryParams, NullValueHandling.Remove)
                .GetJsonAsync<BuyerOrdersApiResponseDto>(),
            new BuyerOrdersApiResponseDto
            {
                ErrorCode = "Fail"
            }, null, requestUrl);

        return buyerOrdersApiResponseDto;
    }
    
    /// <summary>
    /// Posts the whole order together with hostUrl, wrapped in a BuyerOrderApiRequestDto. The
    /// request object is built inside the lambda, so it is created only when Execute invokes that
    /// lambda.
    /// </summary>
    public async Task<ApiResponseDto> UpdateBuyerOrderAsync(BuyerOrder buyerOrder, string hostUrl)
    {
        const string requestUrl = "api/buyer-order-update";
        var apiResponseDto = await Execute(async () =>
            {
                var request = new BuyerOrderApiRequestDto
                {
                    BuyerOrder = buyerOrder,
                    HostUrl = hostUrl
                };
                var response = await "".AppendPathSegment(requestUrl).PostJsonAsync(request);
                return await response.GetJsonAsync<ApiResponseDto>();
            },
            new ApiResponseDto
            {
                ErrorCode = "Fail"
            }, null, requestUrl);

        return apiResponseDto;
    }

    /// <summary>
    /// This is the method to get all buyer orders. Please don't use this method anywhere to get buyer orders. 
    /// Use GetBuyerOrdersAsync method to get the buyer orders.
    /// This method is used only to show all buyer orders in the admin side 
    /// </summary>
    public async Task<BuyerOrdersApiResponseDto> GetAllBuyerOrdersAsync()
    {
        // No filter parameters are sent, unlike the by-buyer and by-project-period calls.
        const string requestUrl = "api/buyer-orders";

        var buyerOrdersApiResponseDto = await Execute(async () => await "".AppendPathSegment(requestUrl)
                .GetJsonAsync<BuyerOrdersApiResponseDto>(),
            new BuyerOrdersApiResponseDto
            {
                ErrorCode = "Fail"
            }, null, requestUrl);

        return buyerOrdersApiResponseDto;
    }
    
    /// <summary>
    /// This method is used to save buyer cart. 
    /// </summary>
    public async Task<BuyerCartApiResponseDto> SaveAsync(BuyerCart buyerCart)
    {
        // Posts to the same path that GetAsync reads and DeleteAsync deletes from, with the cart
        // wrapped in SaveBuyerCartApiRequestDto. The reply is read as BuyerCartApiResponseDto
        // rather than the plain ApiResponseDto.
        const string requestUrl = "api/buyer-cart";
        var buyerCartApiResponseDto = await Execute(async () =>
            {
                var saveBuyerCartRequestDto = new SaveBuyerCartApiRequestDto
                {
                    BuyerCart = buyerCart
                };
                var response = await "".AppendPathSegment(requestUrl).PostJsonAsync(saveBuyerCartRequestDto);
                return await response.GetJsonAsync<BuyerCartApiResponseDto>();
            },
            new BuyerCartApiResponseDto
            {
                ErrorCode = "Fail"
            }, null, requestUrl);

        return buyerCartApiResponseDto;
    }
    
    /// <summary>
    /// Sends the same BuyerOrderApiRequestDto shape as UpdateBuyerOrderAsync but to a different
    /// path, whose segment keeps the capitals in "Issue-Invoice".
    /// </summary>
    public async Task<ApiResponseDto> IssueInvoiceAsync(BuyerOrder buyerOrder, string hostUrl)
    {
        const string requestUrl = "api/buyer-Issue-Invoice";
        var apiResponseDto = await Execute(async () =>
            {
                var request = new BuyerOrderApiRequestDto
                {
                    BuyerOrder = buyerOrder,
                    HostUrl = hostUrl
                };
                var response = await "".AppendPathSegment(requestUrl).PostJsonAsync(request);
                return await response.GetJsonAsync<ApiResponseDto>();
            },
            new ApiResponseDto
            {
                ErrorCode = "Fail"
            }, null, requestUrl);

        return apiResponseDto;
    }
}
