/*
 * Asks PIAFClientApiService to send a verification code for a project owner's name and email, via
 * a MediatR request and handler. It mirrors the resend command: the bare ApiResponseDto is
 * returned, and a null result becomes one with ErrorCode "Fail".
 */
using Zaldetor.Web.UI.Commons.Client.ClientApi;
using Zaldetor.Web.UI.Shared.Responses.Base;
using MediatR;

namespace Zaldetor.Web.UI.Commons.Client.Commands
{
    public class SendVerificationCodeRequestCommand : IRequest<ApiResponseDto>
    {
        public required string PoName { get; set; }
        public required string PoEmail { get; set; }
    }

    public class SendVerificationCodeRequestCommandHandler : IRequestHandler<SendVerificationCodeRequestCommand, ApiResponseDto>
    {
        private readonly PIAFClientApiService piafClientApiService;

        public SendVerificationCodeRequestCommandHandler(PIAFClientApiService piafClientApiService)
        {
            this.piafClientApiService = piafClientApiService;
        }

        public async Task<ApiResponseDto> Handle(SendVerificationCodeRequestCommand req, CancellationToken cancellationToken)
        {
            var result = await piafClientApiService.SendVerificationCode(req.PoName, req.PoEmail);

            // A non-null result is returned unchanged even when it reports an error.
            if (result == null)
            {
                return new ApiResponseDto
                {
                    ErrorCode = "Fail"
                };
            }

            return result;
        }
    }
}
