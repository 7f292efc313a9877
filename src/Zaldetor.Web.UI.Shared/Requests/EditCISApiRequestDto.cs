/*
 * Wraps one carbon intensity score record for editing.
 */
using Zaldetor.Model.Models.Projects.PDRP;

namespace Zaldetor.Web.UI.Shared.Requests;

public class EditCISApiRequestDto
{
    public CarbonIntensityScore CarbonIntensityScore { get; set; }
}
