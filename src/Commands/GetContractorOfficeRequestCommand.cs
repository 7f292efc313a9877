using MediatR;
using Zaldetor.Web.UI.Shared.Responses.Base;
using Zaldetor.Web.UI.Shared.Responses;

namespace Zaldetor.Web.UI.Commons.Client.Commands
{
    /// <summary>
    /// MediatR request
    /// </summary>
    public class GetContractorOfficeRequestCommand : IRequest<DataCommandClientResponse<ContractorOfficeApiResponseDto>>
    {
        /// <summary>
        /// Contractor Id
        /// </summary>
        public required string Id { get; set; }
    }
}
