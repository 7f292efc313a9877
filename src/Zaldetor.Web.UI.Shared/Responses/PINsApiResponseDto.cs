/*
 * Carries a ProjectInterestNote list, null until assigned, with the inherited error fields.
 */
using Zaldetor.Web.UI.Shared.Responses.Base;
using Zaldetor.Model.Projects.PIN;

namespace Zaldetor.Web.UI.Shared.Responses;

public class PINsApiResponseDto : ApiResponseDto
{
    public List<ProjectInterestNote> ProjectInterestNotes { get; set; }
}
