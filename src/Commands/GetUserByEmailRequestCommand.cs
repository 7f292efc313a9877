/*
 * MediatR request for one user by Email and Username; both are optional and the handler forwards
 * them without checks.
 */
using MediatR;
using Zaldetor.Web.UI.Shared.Responses.Base;
using Zaldetor.Web.UI.Shared.Responses;

namespace Zaldetor.Web.UI.Commons.Client.Commands
{
    /// <summary>
    /// MediatR request
    /// </summary>
    public class GetUserByEmailRequestCommand : IRequest<DataCommandClientResponse<UserApiResponseDto<Model.Users.User>>>
    {
        public string? Email { get; set; }

        public string? Username { get; set; }
    }
}
