/*
 * Fetches the credit claims of one project period and returns them in a DataCommandClientResponse.
 * When the service returns null, the handler builds a CreditClaimsApiResponseDto with ErrorCode
 * "Fail" and an empty CreditClaims list. Callers can therefore iterate the list on either path
 * without first checking for null.
 */
using Zaldetor.Model.CreditClaims;
using Zaldetor.Web.UI.Commons.Client.ClientApi;
using Zaldetor.Web.UI.Shared.Responses;
using Zaldetor.Web.UI.Shared.Responses.Base;
using MediatR;

namespace Zaldetor.Web.UI.Commons.Client.Commands
{
    public class GetCreditClaimsByProjectPeriodRequestCommandHandler : IRequestHandler<GetCreditClaimsByProjectPeriodRequestCommand, DataCommandClientResponse<CreditClaimsApiResponseDto>>
    {
        private readonly CreditClaimClientApiService creditClaimClientApiService;
        public GetCreditClaimsByProjectPeriodRequestCommandHandler(CreditClaimClientApiService creditClaimClientApiService)
        {
            this.creditClaimClientApiService = creditClaimClientApiService;
        }

        public async Task<DataCommandClientResponse<CreditClaimsApiResponseDto>> Handle(GetCreditClaimsByProjectPeriodRequestCommand req, CancellationToken cancellationToken)
        {
            // ProjectPeriodId goes to the service unchecked; unlike the single-claim lookup, this
            // handler does not intercept an empty id.
            var result = await this.creditClaimClientApiService.GetByProjectPeriod(req.ProjectPeriodId);
            if (result == null)
            {
                return new DataCommandClientResponse<CreditClaimsApiResponseDto>()
                {
                    Data = new CreditClaimsApiResponseDto()
                    {
                        ErrorCode = "Fail",
                        CreditClaims = new List<CreditClaim>()
                    }
                };
            }
            return new DataCommandClientResponse<CreditClaimsApiResponseDto>()
            {
                Data = result
            };
        }
    }
    /// <summary>
    /// ProjectPeriodId is required when the command is created.
    /// </summary>
    public class GetCreditClaimsByProjectPeriodRequestCommand : IRequest<DataCommandClientResponse<CreditClaimsApiResponseDto>>
    {
        public required string ProjectPeriodId { get; set; }
    }
}
