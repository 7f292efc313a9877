/*
 * Looks up a user by ObjectId through UserClientApiService for MediatR callers and returns the DTO
 * wrapped in a DataCommandClientResponse.
 */
using Zaldetor.Model.Users;
using Zaldetor.Web.UI.Commons.Client.ClientApi;
using Zaldetor.Web.UI.Shared.Responses;
using Zaldetor.Web.UI.Shared.Responses.Base;
using MediatR;

namespace Zaldetor.Web.UI.Commons.Client.Commands;

public class GetUserRequestCommandHandler : IRequestHandler<GetUserRequestCommand, DataCommandClientResponse<UserApiResponseDto<User>>>
{
    private readonly UserClientApiService userClientApiService;

    public GetUserRequestCommandHandler(UserClientApiService userClientApiService)
    {
        this.userClientApiService = userClientApiService;
    }

    public async Task<DataCommandClientResponse<UserApiResponseDto<User>>> Handle(GetUserRequestCommand req, CancellationToken cancellationToken)
    {
        // A null or empty ObjectId short-circuits to a "Fail" response without calling the service
        // at all.
        if (string.IsNullOrEmpty(req.ObjectId))
        {
            return new DataCommandClientResponse<UserApiResponseDto<User>>()
            {
                Data = new UserApiResponseDto<User>() { ErrorCode = "Fail" },
            };
        }

        var userApiResponse = await userClientApiService.GetUser(req.ObjectId);
        // A null service result also becomes "Fail", so Data always holds a DTO whichever path is
        // taken.
        if (userApiResponse == null)
        {
            return new DataCommandClientResponse<UserApiResponseDto<User>>()
            {
                Data = new UserApiResponseDto<User>() { ErrorCode = "Fail" },
            };
        }

        return new DataCommandClientResponse<UserApiResponseDto<User>>()
        {
            Data = userApiResponse,
        };
    }
}
