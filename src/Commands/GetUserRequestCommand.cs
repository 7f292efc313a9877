/*
 * MediatR request for one user by an optional ObjectId; the response type is written out in full
 * because only the Base responses namespace is imported.
 */
using MediatR;
using Zaldetor.Web.UI.Shared.Responses.Base;

namespace Zaldetor.Web.UI.Commons.Client.Commands
{
    /// <summary>
    /// MediatR request
    /// </summary>
    public class GetUserRequestCommand : IRequest<DataCommandClientResponse<Zaldetor.Web.UI.Shared.Responses.UserApiResponseDto<Model.Users.User>>>
    {
        public string? ObjectId { get; set; }
    }
}
