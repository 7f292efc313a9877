/*
 * MediatR request for one contractor by ObjectId, which may be left unset; the handler answers
 * "Fail" for null or empty.
 */
using MediatR;
using Zaldetor.Web.UI.Shared.Responses.Base;
using Zaldetor.Web.UI.Shared.Responses;

namespace Zaldetor.Web.UI.Commons.Client.Commands
{
    /// <summary>
    /// MediatR request
    /// </summary>
    public class GetContractorRequestCommand : IRequest<DataCommandClientResponse<UserApiResponseDto<Model.Users.Contractor>>>
    {
        public string? ObjectId { get; set; }
    }
}
