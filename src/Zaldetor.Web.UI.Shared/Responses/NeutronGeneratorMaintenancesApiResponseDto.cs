/*
 * Carries a NeutronGeneratorMaintenanceRecord list, null until assigned, plus the inherited
 * ErrorCode and Message.
 */
using Zaldetor.Web.UI.Shared.Responses.Base;
using Zaldetor.Model.MinsUnit.Neutrons;

namespace Zaldetor.Web.UI.Shared.Responses;

public class NeutronGeneratorMaintenancesApiResponseDto : ApiResponseDto
{
    public List<NeutronGeneratorMaintenanceRecord> NeutronGeneratorMaintenances { get; set; }
}
