/*
 * Submits the credit claim of a project period through the credit claim service, optionally asking
 * for an email, and wraps the plain ApiResponseDto reply. A null reply is replaced by an
 * ApiResponseDto with ErrorCode "Fail". Any other reply is returned as is, so the caller decides
 * success from the reply's own fields.
 */
using Zaldetor.Model.CreditClaims;
using Zaldetor.Web.UI.Commons.Client.ClientApi;
using Zaldetor.Web.UI.Shared.Responses;
using Zaldetor.Web.UI.Shared.Responses.Base;
using MediatR;

namespace Zaldetor.Web.UI.Commons.Client.Commands
{
    public class SubmitCreditClaimRequestCommandHandler : IRequestHandler<SubmitCreditClaimRequestCommand, DataCommandClientResponse<ApiResponseDto>>
    {
        private readonly CreditClaimClientApiService creditClaimClientApiService;
        public SubmitCreditClaimRequestCommandHandler(CreditClaimClientApiService creditClaimClientApiService)
        {
            this.creditClaimClientApiService = creditClaimClientApiService;
        }

        public async Task<DataCommandClientResponse<ApiResponseDto>> Handle(SubmitCreditClaimRequestCommand req, CancellationToken cancellationToken)
        {
            // SendEmail is forwarded unchanged and is false unless the command sets it.
            var result = await this.creditClaimClientApiService.Submit(req.ProjectPeriodId, req.SendEmail);
            if (result == null)
            {
                return new DataCommandClientResponse<ApiResponseDto>()
                {
                    Data = new ApiResponseDto()
                    {
                        ErrorCode = "Fail"
                    }
                };
            }

            return new DataCommandClientResponse<ApiResponseDto>()
            {
                Data = result
            };
        }
    }

    /// <summary>
    /// ProjectPeriodId is required; SendEmail is optional.
    /// </summary>
    public class SubmitCreditClaimRequestCommand : IRequest<DataCommandClientResponse<ApiResponseDto>>
    {
        public required string ProjectPeriodId { get; set; }
        public bool SendEmail { get; set; }
    }
}
