/*
 * MediatR request listing contractors; ContractorOfficeId and Role are both optional and reach the
 * service unchecked, null included.
 */
using MediatR;
using Zaldetor.Web.UI.Shared.Responses.Base;
using Zaldetor.Web.UI.Shared.Responses;

namespace Zaldetor.Web.UI.Commons.Client.Commands
{
    /// <summary>
    /// MediatR request
    /// </summary>
    public class GetContractorsRequestCommand : IRequest<DataCommandClientResponse<UsersApiResponseDto<Model.Users.Contractor>>>
    {
        public string? ContractorOfficeId { get; set; }

        public string? Role { get; set; }
    }
}
