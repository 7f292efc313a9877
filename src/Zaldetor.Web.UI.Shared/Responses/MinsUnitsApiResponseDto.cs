/*
 * Carries a MinsUnit list, null until assigned, with the inherited error fields.
 */
using Zaldetor.Web.UI.Shared.Responses.Base;
using Zaldetor.Model.MinsUnit;

namespace Zaldetor.Web.UI.Shared.Responses;

public class MinsUnitsApiResponseDto : ApiResponseDto
{
    public List<MinsUnit> MinsUnits { get; set; }
}
