/*
 * Calls IssueFcru on SmartContractClientApiService for one credit claim and wraps the smart
 * contract DTO in a DataCommandClientResponse for MediatR callers.
 */
using Zaldetor.Model.CreditClaims;
using Zaldetor.Web.UI.Commons.Client.ClientApi;
using Zaldetor.Web.UI.Shared.Responses.Base;
using Zaldetor.Web.UI.Shared.Responses.SmartContract;
using MediatR;

namespace Zaldetor.Web.UI.Commons.Client.Commands.SmartContract
{
    public class IssueFCRUCommand : IRequest<DataCommandClientResponse<SmartContractApiResponseDto>>
    {
        /// <summary>
        /// Must be set in object initializers; the whole claim is handed to IssueFcru.
        /// </summary>
        public required CreditClaim CreditClaim { get; set; }
    }

    public class IssueFCRUCommandHandler : IRequestHandler<IssueFCRUCommand, DataCommandClientResponse<SmartContractApiResponseDto>>
    {
        private readonly SmartContractClientApiService smartContractClientApiService;

        public IssueFCRUCommandHandler(SmartContractClientApiService smartContractClientApiService)
        {
            this.smartContractClientApiService = smartContractClientApiService;
        }

        public async Task<DataCommandClientResponse<SmartContractApiResponseDto>> Handle(IssueFCRUCommand request, CancellationToken cancellationToken)
        {
            var smartContractApiResponse = await smartContractClientApiService.IssueFcru(request.CreditClaim);

            // Only null is treated as failure here and turned into a "Fail" DTO; a returned DTO
            // that holds its own error passes through as it is.
            if (smartContractApiResponse == null)
            {
                return new DataCommandClientResponse<SmartContractApiResponseDto>()
                {
                    Data = new SmartContractApiResponseDto() { ErrorCode = "Fail" },
                };
            }

            return new DataCommandClientResponse<SmartContractApiResponseDto>() { Data = smartContractApiResponse };
        }
    }
}
