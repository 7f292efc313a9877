/*
 * Wraps one Project alongside the inherited ErrorCode and Message.
 */
using Zaldetor.Web.UI.Shared.Responses.Base;
using Zaldetor.Model.Projects;

namespace Zaldetor.Web.UI.Shared.Responses;

public class ProjectApiResponseDto : ApiResponseDto
{
    public Project Project { get; set; }
}
