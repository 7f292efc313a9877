using MediatR;
using Zaldetor.Web.UI.Shared.Responses.Base;
using Zaldetor.Web.UI.Shared.Responses;

namespace Zaldetor.Web.UI.Commons.Client.Commands
{
    /// <summary>
    /// MediatR request
    /// </summary>
    public class GetContractorOfficesRequestCommand : IRequest<DataCommandClientResponse<ContractorOfficesApiResponseDto>>
    {
        /// <summary>
        /// Role
        /// </summary>
        public string? Role { get; set; }

        /// <summary>
        /// Page number
        /// </summary>
        public int Page { get; set; }

        /// <summary>
        /// Number of documents per page
        /// </summary>
        public int PageSize { get; set; }

        /// <summary>
        /// Search text
        /// </summary>
        public string? SearchText { get; set; }

        /// <summary>
        /// Country
        /// </summary>
        public string? Country { get; set; }

        /// <summary>
        /// Is active
        /// </summary>
        public bool? IsActive { get; set; }
    }
}
