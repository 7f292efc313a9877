/*
 * Loads one credit claim by id within a project period and wraps it for the caller. A null or
 * empty id is rejected before any service call, and a null reply is handled the same way. Both
 * failures return a dto with ErrorCode "Fail" and an empty CreditClaim rather than null, so UI
 * code can bind to the claim without checking for null.
 */
using Zaldetor.Model.CreditClaims;
using Zaldetor.Web.UI.Commons.Client.ClientApi;
using Zaldetor.Web.UI.Shared;
using Zaldetor.Web.UI.Shared.Responses;
using Zaldetor.Web.UI.Shared.Responses.Base;
using MediatR;

namespace Zaldetor.Web.UI.Commons.Client.Commands
{
    public class GetCreditClaimRequstCommandHandler : IRequestHandler<GetCreditClaimRequstCommand, DataCommandClientResponse<CreditClaimApiResponseDto>>
    {
        private readonly CreditClaimClientApiService creditClaimClientApiService;
        public GetCreditClaimRequstCommandHandler(CreditClaimClientApiService creditClaimClientApiService)
        {
            this.creditClaimClientApiService = creditClaimClientApiService;
        }

        public async Task<DataCommandClientResponse<CreditClaimApiResponseDto>> Handle(GetCreditClaimRequstCommand req, CancellationToken cancellationToken)
        {
            // Short-circuits so the service is never called without an id; ProjectPeriodId is not
            // checked here.
            if (String.IsNullOrEmpty(req.Id))
            {
                return new DataCommandClientResponse<CreditClaimApiResponseDto>()
                {
                    Data = new CreditClaimApiResponseDto()
                    {
                        ErrorCode = "Fail",
                        CreditClaim = new CreditClaim()
                    }
                };
            }

            // Both ids are forwarded as given, and a non-null reply is returned unchanged even if
            // its own ErrorCode is set.
            var result = await this.creditClaimClientApiService.Get(req.Id, req.ProjectPeriodId);
            if (result == null)
            {
                return new DataCommandClientResponse<CreditClaimApiResponseDto>()
                {
                    Data = new CreditClaimApiResponseDto()
                    {
                        ErrorCode = "Fail",
                        CreditClaim = new CreditClaim()
                    }
                };
            }
            return new DataCommandClientResponse<CreditClaimApiResponseDto>()
            {
                Data = result
            };
        }
    }
}
