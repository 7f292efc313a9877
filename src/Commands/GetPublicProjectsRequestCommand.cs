/*
 * Asks ProjectClientApiService for a filtered page of projects and wraps the
 * ProjectsShortPaginateApiResponseDto it returns, falling back to a prebuilt DTO with ErrorCode
 * "Fail" when the result is null.
 */
using MediatR;
using Microsoft.Extensions.Configuration;
using Microsoft.JSInterop;
using System.Linq.Expressions;
using Zaldetor.Web.UI.Commons.Client.ClientApi;
using Zaldetor.Web.UI.Shared.Requests;
using Zaldetor.Web.UI.Shared.Responses.Base;
using Zaldetor.Web.UI.Shared.Responses;

namespace Zaldetor.Web.UI.Commons.Client.Commands
{
    /// <summary>
    /// MediatR request; each filter list is optional, while Page and PageSize are required.
    /// </summary>
    public class GetPublicProjectsRequestCommand : IRequest<DataCommandClientResponse<ProjectsShortPaginateApiResponseDto>>
    {
        /// <summary>
        /// Null lists are handed to the client unchanged, with no conversion to empty lists.
        /// </summary>
        public List<string>? Countries { get; set; }
        public List<string>? Statuses { get; set; }
        public List<string>? PeriodStatuses { get; set; }
        public List<string>? SDGs { get; set; }
        public string? SearchText { get; set; }
        /// <summary>
        /// Required, but with no range check here; zero or negative values pass through to the
        /// client.
        /// </summary>
        public required int Page { get; set; }
        public required int PageSize { get; set; }
    }

    /// <summary>
    /// GetPublicProjectsRequestCommand Handler
    /// </summary>
    public class GetPublicProjectsRequestCommandHandler : IRequestHandler<GetPublicProjectsRequestCommand, DataCommandClientResponse<ProjectsShortPaginateApiResponseDto>>
    {
        private readonly ProjectClientApiService projectClientApiService;

        public GetPublicProjectsRequestCommandHandler(
            ProjectClientApiService projectClientApiService)
        {
            this.projectClientApiService = projectClientApiService;
        }

        /// <summary>
        /// Handler
        /// </summary>
        public async Task<DataCommandClientResponse<ProjectsShortPaginateApiResponseDto>> Handle(GetPublicProjectsRequestCommand req, CancellationToken cancellationToken)
        {
            // The failure wrapper is built before the call on every invocation and used only when
            // the client returns null.
            var resp = new DataCommandClientResponse<ProjectsShortPaginateApiResponseDto>
            {
                Data = new ProjectsShortPaginateApiResponseDto
                {
                    ErrorCode = "Fail"
                }
            };

            // Arguments go positionally as Countries, Statuses, PeriodStatuses, SDGs, SearchText,
            // Page, PageSize; reordering them would swap filters.
            var response = await this.projectClientApiService.GetProjects(req.Countries, req.Statuses , req.PeriodStatuses, req.SDGs, req.SearchText, req.Page, req.PageSize);

            // A null result returns the prebuilt "Fail" wrapper.
            if (response == null)
            {
                return resp;
            }

            // A non-null result is wrapped unchanged in a new wrapper.
            return new DataCommandClientResponse<ProjectsShortPaginateApiResponseDto>
            {
                Data = response
            };
        }
    }
}
