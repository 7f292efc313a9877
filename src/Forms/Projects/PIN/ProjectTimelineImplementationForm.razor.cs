/*
 * Keeps a project timeline form's derived dates in step with user edits; both handlers write
 * straight into the bound ProjectTimelineInput model, so the parent that passed it in sees the
 * changes.
 */
using Zaldetor.CosmosDB.Extensions;
using Zaldetor.Web.UI.Commons.Client.Forms.Projects.PIN.Model;
using Microsoft.AspNetCore.Components;

namespace Zaldetor.Web.UI.Commons.Client.Forms.Projects.PIN;

public partial class ProjectTimelineImplementationForm
{
    [Parameter]
    public bool ShowEditInfoText { get; set; }

    [Parameter]
    public string Status { get; set; } = string.Empty;

    [Parameter]
    public bool IsEditable { get; set; } = true;

    [Parameter]
    public ProjectTimelineFormModel ProjectTimelineInput { get; set; } = new ProjectTimelineFormModel();

    private void OnProjectLengthChange()
    {
        // The end date counts from the current clock, not from commencement; a length of 10 gives
        // ten years from now.
        ProjectTimelineInput.ProjectEndDate = DateTime.Now.AddYears(ProjectTimelineInput.ProjectLength);
        // The crediting end is recomputed only when a commencement date is set and lies after the
        // Unix epoch.
        if (ProjectTimelineInput.CommencementDate is not null && ProjectTimelineInput.CommencementDate.Value.ToUnixTimestamp() > 0)
        {
            ProjectTimelineInput.CreditingPeriodEndDate = ProjectTimelineInput.CommencementDate.Value.AddYears(ProjectTimelineInput.ProjectLength);
        }
    }
    
    private void OnCommencementDateChange(DateTime? date){
        // A null date leaves every timeline field unchanged.
        if (date is not null)
        {
            ProjectTimelineInput.CommencementDate = date;
            ProjectTimelineInput.CreditingPeriodStartDate = ProjectTimelineInput.CommencementDate;
            // The first measurement always falls three years after commencement, whatever the
            // project length.
            ProjectTimelineInput.FirstPeriodMeasurementDate = ProjectTimelineInput.CommencementDate.Value.AddYears(3);
            ProjectTimelineInput.CreditingPeriodEndDate = ProjectTimelineInput.CommencementDate.Value.AddYears(ProjectTimelineInput.ProjectLength); 
        }
    }
}
