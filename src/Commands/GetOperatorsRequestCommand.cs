/*
 * MediatR request listing operators, optionally narrowed by contractor office id and role; the
 * handler passes both to the service as given, null included.
 */
using MediatR;
using Zaldetor.Web.UI.Shared.Responses.Base;
using Zaldetor.Web.UI.Shared.Responses;

namespace Zaldetor.Web.UI.Commons.Client.Commands
{
    /// <summary>
    /// MediatR request
    /// </summary>
    public class GetOperatorsRequestCommand : IRequest<DataCommandClientResponse<UsersApiResponseDto<Model.Users.Operator>>>
    {
        /// <summary>
        /// Contractor Office Id
        /// </summary>
        public string? ContractorOfficeId { get; set; }

        public string? Role { get; set; }
    }
}
