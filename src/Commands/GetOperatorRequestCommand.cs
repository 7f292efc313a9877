using MediatR;
using Zaldetor.Web.UI.Shared.Responses.Base;
using Zaldetor.Web.UI.Shared.Responses;

namespace Zaldetor.Web.UI.Commons.Client.Commands
{
    /// <summary>
    /// MediatR request
    /// </summary>
    public class GetOperatorRequestCommand : IRequest<DataCommandClientResponse<UserApiResponseDto<Model.Users.Operator>>>
    {
        /// <summary>
        /// Operator object id
        /// </summary>
        public required string ObjectId { get; set; }
    }
}
