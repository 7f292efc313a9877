/*
 * Wraps one Element alongside the inherited ErrorCode and Message.
 */
using Zaldetor.Web.UI.Shared.Responses.Base;
using Zaldetor.Model.Elements;

namespace Zaldetor.Web.UI.Shared.Responses;

public class ElementApiResponseDto : ApiResponseDto
{
    public Element Element { get; set; }
}
