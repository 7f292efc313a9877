/*
 * Passes a buyer to SmartContractClientApiService to create a holder and wraps the ApiResponseDto
 * it returns, using one with ErrorCode "Fail" when the result is null.
 */
using MediatR;
using Microsoft.Extensions.Configuration;
using Microsoft.JSInterop;
using System.Linq.Expressions;
using Zaldetor.Web.UI.Commons.Client.ClientApi;
using Zaldetor.Web.UI.Shared.Requests;
using Zaldetor.Web.UI.Shared.Responses.Base;
using Zaldetor.Web.UI.Shared.Responses;

namespace Zaldetor.Web.UI.Commons.Client.Commands
{
    /// <summary>
    /// MediatR request whose handler below uses the smart-contract client instead of the user
    /// client used by most neighbouring commands.
    /// </summary>
    public class CreateHolderRequestCommand : IRequest<DataCommandClientResponse<ApiResponseDto>>
    {
        /// <summary>
        /// Required Model.Users.Buyer, handed to CreateHolder without changes.
        /// </summary>
        public required Model.Users.Buyer Buyer { get; set; }
    }

    /// <summary>
    /// CreateHolderRequestCommand Handler
    /// </summary>
    public class CreateHolderRequestCommandCommandHandler : IRequestHandler<CreateHolderRequestCommand, DataCommandClientResponse<ApiResponseDto>>
    {
        /// <summary>
        /// Injected by the DI container when MediatR builds the handler; held for every Handle call
        /// on this instance.
        /// </summary>
        private readonly SmartContractClientApiService smartContractClientApiService;

        public CreateHolderRequestCommandCommandHandler(
            SmartContractClientApiService smartContractClientApiService)
        {
            this.smartContractClientApiService = smartContractClientApiService;
        }

        /// <summary>
        /// Handler
        /// </summary>
        public async Task<DataCommandClientResponse<ApiResponseDto>> Handle(CreateHolderRequestCommand req, CancellationToken cancellationToken)
        {
            // The buyer is the only argument; no host URL or other context accompanies it.
            var response = await this.smartContractClientApiService.CreateHolder(req.Buyer);

            // A null result is replaced with a "Fail" DTO, so Data is never null on return.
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
