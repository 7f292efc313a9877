/*
 * MediatR request for one project owner by an optional ObjectId; the handler answers "Fail" for
 * null or empty.
 */
using MediatR;
using Zaldetor.Web.UI.Shared.Responses.Base;
using Zaldetor.Web.UI.Shared.Responses;

namespace Zaldetor.Web.UI.Commons.Client.Commands
{
    /// <summary>
    /// MediatR request
    /// </summary>
    public class GetProjectOwnerRequestCommand : IRequest<DataCommandClientResponse<UserApiResponseDto<Model.Users.ProjectOwner>>>
    {
        public string? ObjectId { get; set; }
    }
}
