/*
 * Looks up one user for a GetUserByEmailRequestCommand by passing its Email and Username to
 * UserClientApiService.GetUserByEmail. Neither value is tested first. A null reply becomes a Data
 * DTO with ErrorCode "Fail"; any other reply is returned as Data.
 */
using Zaldetor.Web.UI.Commons.Client.ClientApi;
using MediatR;
using Zaldetor.Web.UI.Shared.Responses.Base;
using Zaldetor.Web.UI.Shared.Responses;

namespace Zaldetor.Web.UI.Commons.Client.Commands
{
    public class GetUserByEmailRequestCommandHandler : IRequestHandler<GetUserByEmailRequestCommand, DataCommandClientResponse<UserApiResponseDto<Model.Users.User>>>
    {
        private readonly UserClientApiService userClientApiService;

        public GetUserByEmailRequestCommandHandler(UserClientApiService userClientApiService)
        {
            this.userClientApiService = userClientApiService;
        }

        /// <summary>
        /// MediatR handler
        /// </summary>
        /// <param name="req"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        public async Task<DataCommandClientResponse<UserApiResponseDto<Model.Users.User>>> Handle(GetUserByEmailRequestCommand req, CancellationToken cancellationToken)
        {
            // Email is passed first and Username second, null or empty included; both are strings,
            // so their order matters.
            var result = await userClientApiService.GetUserByEmail(req.Email, req.Username);

            if (result is null)
            {
                return new()
                {
                    Data = new()
                    {
                        ErrorCode = "Fail"
                    }
                };
            }

            return new()
            {
                Data = result
            };
        }
    }
}
