/*
 * Submits a verification code for a project owner's email address through
 * PIAFClientApiService.EmailVerification as a MediatR request. The handler returns the
 * ApiResponseDto directly, not wrapped in DataCommandClientResponse, and substitutes a Fail
 * response only when the result is null.
 */
using Zaldetor.Web.UI.Commons.Client.ClientApi;
using Zaldetor.Web.UI.Shared.Responses.Base;
using MediatR;

namespace Zaldetor.Web.UI.Commons.Client.Commands
{
    public class POEmailVerificationRequestCommand : IRequest<ApiResponseDto>
    {
        public required string Code { get; set; }
        public required string PoEmail { get; set; }
    }

    public class POEmailVerificationRequestCommandHandler :
        IRequestHandler<POEmailVerificationRequestCommand, ApiResponseDto>
    {
        private readonly PIAFClientApiService piafClientApiService;

        public POEmailVerificationRequestCommandHandler(PIAFClientApiService piafClientApiService)
        {
            this.piafClientApiService = piafClientApiService;
        }

        public async Task<ApiResponseDto> Handle(POEmailVerificationRequestCommand req,
            CancellationToken cancellationToken)
        {
            var result = await piafClientApiService.EmailVerification(req.Code, req.PoEmail);

            // A non-null result that carries an error is returned unchanged, since IsSuccess is
            // not checked.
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
