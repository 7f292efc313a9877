/*
 * Passes a buyer order and a host URL to SmartContractClientApiService.FulfillBuyersOrder and
 * wraps the ApiResponseDto it returns, or one with ErrorCode "Fail" when the result is null.
 */
using MediatR;
using Zaldetor.Web.UI.Commons.Client.ClientApi;
using Zaldetor.Web.UI.Shared.Responses.Base;
using Zaldetor.Web.UI.Shared.Responses;

namespace Zaldetor.Web.UI.Commons.Client.Commands
{
    /// <summary>
    /// MediatR request handled below through the smart-contract client.
    /// </summary>
    public class FulfillBuyerOrderRequestCommand : IRequest<DataCommandClientResponse<ApiResponseDto>>
    {
        public required Model.BuyerOrders.BuyerOrder BuyerOrder {
            get; set; }
        /// <summary>
        /// Required, so the initializer must set it; it is the second argument of
        /// FulfillBuyersOrder.
        /// </summary>
        public required string HostUrl { get; set; }
    }

    /// <summary>
    /// FulfillBuyerOrderRequestCommand Handler
    /// </summary>
    public class FulfillBuyerOrderRequestCommandCommandHandler : IRequestHandler<FulfillBuyerOrderRequestCommand, DataCommandClientResponse<ApiResponseDto>>
    {
        private readonly SmartContractClientApiService smartContractClientApiService;

        public FulfillBuyerOrderRequestCommandCommandHandler(
            SmartContractClientApiService smartContractClientApiService)
        {
            this.smartContractClientApiService = smartContractClientApiService;
        }

        /// <summary>
        /// Handler
        /// </summary>
        public async Task<DataCommandClientResponse<ApiResponseDto>> Handle(FulfillBuyerOrderRequestCommand req, CancellationToken cancellationToken)
        {
            // The order and URL go straight to the client; the handler does not inspect the order.
            var response = await this.smartContractClientApiService.FulfillBuyersOrder(req.BuyerOrder, req.HostUrl);

            // Null is replaced with a "Fail" DTO, so Data is set on every return path.
            if (response == null)
            {
                return new DataCommandClientResponse<ApiResponseDto>
                {
                    Data = new ApiResponseDto
                    {
                        ErrorCode = "Fail"
                    }
                };
            }

            return new DataCommandClientResponse<ApiResponseDto>
            {
                Data = response
            };
        }
    }
}
