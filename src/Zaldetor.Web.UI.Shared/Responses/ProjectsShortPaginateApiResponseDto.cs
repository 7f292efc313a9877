/*
 * Same shape as ProjectsPaginateApiResponseDto: a Project list and a separately set TotalCount.
 */
using Zaldetor.Web.UI.Shared.Responses.Base;
using Zaldetor.Model.Projects;

namespace Zaldetor.Web.UI.Shared.Responses;

public class ProjectsShortPaginateApiResponseDto : ApiResponseDto
{
    public List<Project> Projects { get; set; }
    public int TotalCount { get; set; }
}
