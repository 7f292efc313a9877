/*
 * MediatR request that names one buyer by ObjectId; its handler answers "Fail" for a null or empty
 * id.
 */
using MediatR;
using Zaldetor.Web.UI.Shared.Responses.Base;
using Zaldetor.Web.UI.Shared.Responses;

namespace Zaldetor.Web.UI.Commons.Client.Commands
{
    /// <summary>
    /// MediatR request
    /// </summary>
    public class GetBuyerRequestCommand : IRequest<DataCommandClientResponse<UserApiResponseDto<Model.Users.Buyer>>>
    {
        public required string ObjectId { get; set; }
    }
}
