/*
 * Wraps one MinsUnit alongside the inherited ErrorCode and Message.
 */
using Zaldetor.Web.UI.Shared.Responses.Base;
using Zaldetor.Model.MinsUnit;

namespace Zaldetor.Web.UI.Shared.Responses;

public class MinsUnitApiResponseDto : ApiResponseDto
{
    public MinsUnit MinsUnit { get; set; }
}
