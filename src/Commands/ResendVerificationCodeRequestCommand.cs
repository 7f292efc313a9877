/*
 * Asks PIAFClientApiService to send a project owner's verification code again, given the owner's
 * name and email, through a MediatR request and handler. The handler returns the bare
 * ApiResponseDto and replaces only a null result with one whose ErrorCode is "Fail".
 */
using Zaldetor.Web.UI.Commons.Client.ClientApi;
using Zaldetor.Web.UI.Shared.Responses.Base;
using MediatR;

namespace Zaldetor.Web.UI.Commons.Client.Commands
{
    public class ResendVerificationCodeRequestCommand : IRequest<ApiResponseDto>
    {
        public required string PoName { get; set; }
        public required string PoEmail { get; set; }
    }

    public class ResendVerificationCodeRequestCommandHandler : IRequestHandler<ResendVerificationCodeRequestCommand, ApiResponseDto>
    {
        private readonly PIAFClientApiService piafClientApiService;

        public ResendVerificationCodeRequestCommandHandler(PIAFClientApiService piafClientApiService)
        {
            this.piafClientApiService = piafClientApiService;
        }

        public async Task<ApiResponseDto> Handle(ResendVerificationCodeRequestCommand req, CancellationToken cancellationToken)
        {
            // Name and email are forwarded as given, with no check here for empty values.
            var result = await piafClientApiService.ReSendVerificationCode(req.PoName, req.PoEmail);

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
