/*
 * Shows and edits the other-livestock GHG entries of a project design review plan, and saves the
 * whole livestock quantification back through a mediator command. PrepareAsync must run first: it
 * stores the plan, entry id and uri, sets editability from the plan status, and prepares the edit
 * drawer when the browser address contains "/livestock/". The create and change handlers update
 * the in-memory entry list, then OnSave writes it onto the plan, sends it and reports the outcome
 * with a snackbar.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Zaldetor.Model.CFT.OtherLivestock;
using Zaldetor.Model.Projects.PDRP;
using Zaldetor.Model.Projects.PDRP.GHG;
using Zaldetor.Web.UI.Commons.Client.Commands;
using Zaldetor.Web.UI.Commons.Client.Helper;
using Zaldetor.Web.UI.Shared.Constants;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;
using Severity = MudBlazor.Severity;

namespace Zaldetor.Web.UI.Commons.Client.Shared.CreditClaims.GHG.Livestock
{
    public partial class ProjectLivestockView : ComponentBase
    {
        [Inject] private ISnackbar Toaster { get; set; }
    [Inject] 
    private NavigationManager NavigationManager { get; set; }

    [Inject] private MediatR.IMediator Mediatr { get; set; }

    public ProjectDesignReviewPlan ProjectDesignReviewPlan { get; set; } = new();
    private ProjectOtherLivestockQuantification projectOtherLivestockQuantification = new();
    private bool isOpenPanel=true;

    private string Uri = "";
    private bool isEditable;
    private LivestockGhgDrawer LivestockViewEdit;
    private bool viewOtherLivestockEdit = false;

    public string GhgId { get; set; }
    public async Task PrepareAsync(ProjectDesignReviewPlan projectDesignReviewPlan, string ghgId, string uri)
    {
        ProjectDesignReviewPlan = projectDesignReviewPlan;

        GhgId = ghgId;
        Uri = uri;

        // The handlers edit this field, and OnSave assigns it back to the plan before sending.
        projectOtherLivestockQuantification = ProjectDesignReviewPlan.ProjectGhgQuantification.OtherLivestock;
        // Any status other than exactly "approved" (a case-sensitive comparison) leaves the view
        // editable.
        isEditable = ProjectDesignReviewPlan.Status != "approved";
        await NavigateToFormAction();
        StateHasChanged();
    }

    private async Task NavigateToFormAction()
    {
        // Tests the browser's current address, not the uri argument, to decide whether to open the
        // form.
        if (NavigationManager.Uri.Contains("/livestock/"))
        {
            viewOtherLivestockEdit = true;
            if (!string.IsNullOrEmpty(GhgId))
            {
                // If no entry has this id, existingGhg is null, but GhgId is still passed to the
                // drawer.
                var existingGhg = projectOtherLivestockQuantification.Ghg.Where(c => c.Id == GhgId).FirstOrDefault();
                await LivestockViewEdit.PrepareAsync(true, existingGhg, Uri, GhgId, true);
            }
            else
            {
                await LivestockViewEdit.PrepareAsync(true, null, Uri, null, true);
            }
            
        }
    }
    
        private async void OnCreateOtherLivestock(OtherLivestockGhg ghg)
        {
            // An entry with no id is new, so it gets a GUID and the next 1-based index: with three
            // existing entries, the new one gets index 4.
            if (string.IsNullOrEmpty(ghg.Id))
            {
                ghg.Id = Guid.NewGuid().ToString();
                ghg.GhgIndex = projectOtherLivestockQuantification.Ghg.Count + 1;
                projectOtherLivestockQuantification.Ghg.Add(ghg);
            }
            // Both new and existing entries are set back to "pending" before saving.
            ghg.Status = "pending";
            await OnSave();
        }
        
        private async void OnActiveOtherLivestockGhgChange(OtherLivestockGhg livestockghg)
        {
            // An id that is not in the list is ignored, and nothing is saved.
            int index = projectOtherLivestockQuantification.Ghg.FindIndex(d => d.Id == livestockghg.Id);
            if (index != -1)
            {
                projectOtherLivestockQuantification.Ghg[index] = livestockghg;
                await OnSave();
            }
        }

        private async Task OnSave()
        {
            try
            {
                ProjectDesignReviewPlan.ProjectGhgQuantification.OtherLivestock = projectOtherLivestockQuantification;
                // Sends the whole quantification for this section, keyed by plan id, with the
                // project period as the partition.
                var response = await Mediatr.Send(new EditPdrpRequestCommand
                {
                    Id = ProjectDesignReviewPlan.Id, PartitionId = ProjectDesignReviewPlan.ProjectPeriodId,
                    Data = new KeyValuePair<string, object>("ProjectOtherLivestockQuantification",
                        ProjectDesignReviewPlan.ProjectGhgQuantification.OtherLivestock),
                    Section = "projectGhgQuantification/otherLivestock"
                });
                
                if (response.Data.IsSuccess)
                {
                    Toaster.Add("Your changes were submitted.", Severity.Success);
                }
                else
                {
                    // A failed response is thrown so that the catch block logs it and shows the
                    // error toast.
                    throw new Exception(response.Data.Message);
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                Toaster.Add("We were unable to process your submission. Please, try later.", Severity.Error);
            }
            finally
            {
                // Recomputed after every save attempt, whether it succeeded or failed.
                isEditable = ProjectDesignReviewPlan.Status != "approved";
            }
        }
        
    }
}
