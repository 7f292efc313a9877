/*
 * Revokes the sessions of one user by id through UserClientApiService and returns the outcome to
 * MediatR callers in a DataCommandClientResponse.
 */
using Zaldetor.Web.UI.Commons.Client.ClientApi;
using Zaldetor.Web.UI.Shared.Responses;
using Zaldetor.Web.UI.Shared.Responses.Base;
using MediatR;

namespace Zaldetor.Web.UI.Commons.Client.Commands;

public class RevokeUserSessionsRequestCommand : IRequest<DataCommandClientResponse<ApiResponseDto>>
{
    /// <summary>
    /// Must be set in object initializers and is sent to RevokeSessions as given.
    /// </summary>
    public required string UserId { get; set; }
}

public class RevokeUserSessionsRequestCommandHandler : IRequestHandler<RevokeUserSessionsRequestCommand, DataCommandClientResponse<ApiResponseDto>>
{
    private readonly UserClientApiService userClientApiService;

    public RevokeUserSessionsRequestCommandHandler(UserClientApiService userClientApiService)
    {
        this.userClientApiService = userClientApiService;
    }

    public async Task<DataCommandClientResponse<ApiResponseDto>> Handle(RevokeUserSessionsRequestCommand req, CancellationToken cancellationToken)
    {
        var fileApiResponseDto = await userClientApiService.RevokeSessions(req.UserId);
        // Null is replaced by a plain ApiResponseDto carrying ErrorCode "Fail"; a non-null result
        // becomes Data unchanged.
        if (fileApiResponseDto == null)
        {
            return new DataCommandClientResponse<ApiResponseDto>()
            {
                Data = new ApiResponseDto() { ErrorCode = "Fail" },
            };
        }

        return new DataCommandClientResponse<ApiResponseDto>()
        {
            Data = fileApiResponseDto,
        };
    }
}
