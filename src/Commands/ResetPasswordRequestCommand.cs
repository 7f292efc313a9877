/*
 * Starts a password reset for a user by sending the email, username and host URL to
 * UserClientApiService, and wraps the returned DTO for MediatR callers.
 */
using Zaldetor.Web.UI.Commons.Client.ClientApi;
using Zaldetor.Web.UI.Shared.Responses;
using Zaldetor.Web.UI.Shared.Responses.Base;
using MediatR;

namespace Zaldetor.Web.UI.Commons.Client.Commands;

public class ResetPasswordRequestCommand : IRequest<DataCommandClientResponse<FileApiResponseDto>>
{
    /// <summary>
    /// All three values must be set in object initializers and go to ResetPassword in this order:
    /// email, username, host URL.
    /// </summary>
    public required string Email { get; set; }
    public required string Username { get; set; }
    public required string HostUrl { get; set; }
}

public class ResetPasswordRequestCommandHandler : IRequestHandler<ResetPasswordRequestCommand, DataCommandClientResponse<FileApiResponseDto>>
{
    private readonly UserClientApiService userClientApiService;

    public ResetPasswordRequestCommandHandler(UserClientApiService userClientApiService)
    {
        this.userClientApiService = userClientApiService;
    }

    public async Task<DataCommandClientResponse<FileApiResponseDto>> Handle(ResetPasswordRequestCommand req, CancellationToken cancellationToken)
    {
        var fileApiResponseDto = await userClientApiService.ResetPassword(req.Email, req.Username, req.HostUrl);
        // A null result becomes a DTO with ErrorCode "Fail"; any other result is returned as
        // received.
        if (fileApiResponseDto == null)
        {
            return new DataCommandClientResponse<FileApiResponseDto>()
            {
                Data = new FileApiResponseDto() { ErrorCode = "Fail" },
            };
        }

        return new DataCommandClientResponse<FileApiResponseDto>()
        {
            Data = fileApiResponseDto,
        };
    }
}
