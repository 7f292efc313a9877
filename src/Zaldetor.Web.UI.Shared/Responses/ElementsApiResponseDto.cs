/*
 * Carries an Element list, null until assigned, with the inherited error fields.
 */
using Zaldetor.Web.UI.Shared.Responses.Base;
using Zaldetor.Model.Elements;

namespace Zaldetor.Web.UI.Shared.Responses;

public class ElementsApiResponseDto : ApiResponseDto
{
    public List<Element> Elements { get; set; }
}
