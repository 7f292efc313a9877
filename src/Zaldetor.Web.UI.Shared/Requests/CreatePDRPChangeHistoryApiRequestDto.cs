/*
 * Wraps one PDRP change record as history.
 */
using Zaldetor.Model.Projects.PDRP;

namespace Zaldetor.Web.UI.Shared.Requests;

public class CreatePDRPChangeHistoryApiRequestDto
{
    public PDRPChangeRecord ChangeHistory { get; set; }
}
