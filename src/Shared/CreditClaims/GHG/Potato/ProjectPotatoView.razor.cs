/*
 * Provides a drawer view for editing the potato GHG entries of a project design review plan. A
 * caller must run PrepareAsync first. It stores the plan and takes the plan's potato
 * quantification as the working list. When the browser address contains "/potato/", it also opens
 * the PotatoGhgDrawer for one entry or for a new one. The create and active-change handlers append
 * or replace entries in that list, and each change ends in OnSave, which sends the whole potato
 * section as one edit command through MediatR and shows the outcome in a snackbar.
 */
using Zaldetor.Model.CFT.Potatos;
using Zaldetor.Model.Projects.PDRP;
using Zaldetor.Web.UI.Commons.Client.Commands;
using Zaldetor.Web.UI.Commons.Client.Helper;
using Zaldetor.Web.UI.Commons.Client.Shared.Misc.BackDrawer;
using Zaldetor.Web.UI.Commons.Client.Units;
using Zaldetor.Web.UI.Shared.Responses.Base;
using MediatR;
using Microsoft.AspNetCore.Components;
using MudBlazor;

namespace Zaldetor.Web.UI.Commons.Client.Shared.CreditClaims.GHG.Potato
{
    public partial class ProjectPotatoView : BaseDrawerComponent
    {

        [Inject]
        private ISnackbar Toaster { get; set; } = null!;

        [Inject]
        private NavigationManager NavigationManager { get; set; } = null!;
        [Inject]
        private IMediator Mediatr { get; set; } = null!;
        public ProjectDesignReviewPlan ProjectDesignReviewPlan { get; set; } = new ProjectDesignReviewPlan();
        private Zaldetor.Model.Projects.PDRP.GHG.ProjectPotatoQuantification projectPotatoQuantification = new Zaldetor.Model.Projects.PDRP.GHG.ProjectPotatoQuantification();
        private bool isEditable = false;
        private bool isOpenPanel = true;
        public String GhgId { get; set; } = null!;
        private string Uri = "";
        private PotatoGhgDrawer PotatoViewEdit = null!;
        private bool viewPotatoEdit = false;

        public async Task PrepareAsync(ProjectDesignReviewPlan projectDesignReviewPlan, string backTitle, string ghgId, string uri)
        {
            BackTitle = backTitle;
            ProjectDesignReviewPlan = projectDesignReviewPlan;
            GhgId = ghgId;
            Uri = uri;
            projectPotatoQuantification = ProjectDesignReviewPlan.ProjectGhgQuantification.Potato;
            // Only a plan whose status is exactly "approved" is locked; any other status,
            // including null, stays editable.
            isEditable = (ProjectDesignReviewPlan.Status != "approved");
            await NavigateToFormAction();
            StateHasChanged();
        }
        private async Task NavigateToFormAction()
        {
            if (NavigationManager.Uri.Contains("/potato/"))
            {
                viewPotatoEdit = true;
                if (!string.IsNullOrEmpty(GhgId))
                {
                    // FirstOrDefault gives null when no entry has this id, and that null is still
                    // passed on.
                    var potatoGhgData = projectPotatoQuantification.Ghg.Where(c => c.Id == GhgId).FirstOrDefault();
                    await PotatoViewEdit.PrepareAsync(true, BackTitle, potatoGhgData!, Uri, GhgId, true);
                }
                else
                {
                    // Without an id the drawer opens with no entry and no id.
                    await PotatoViewEdit.PrepareAsync(true, BackTitle, null, Uri, null, true);
                }
            }
        }
        private async void OnCreatePotato(PotatoGhg ghg)
        {
            // A missing id gets a new GUID, and a missing status becomes "pending".
            ghg.Id = string.IsNullOrEmpty(ghg.Id) ? Guid.NewGuid().ToString() : ghg.Id;
            ghg.Status = string.IsNullOrEmpty(ghg.Status) ? "pending" : ghg.Status;
            // GhgIndex 0 marks a new entry, so with three entries in the list it gets index 4 and
            // is appended.
            if (ghg.GhgIndex == 0)
            {
                ghg.GhgIndex = projectPotatoQuantification.Ghg.Count + 1;
                projectPotatoQuantification.Ghg.Add(ghg);
            }
            else
            {
                // An existing entry replaces the one with the same Id; if none matches, the list
                // is unchanged but the save still runs.
                var index = projectPotatoQuantification.Ghg.FindIndex(d => d.Id == ghg.Id);
                if (index != -1)
                {
                    projectPotatoQuantification.Ghg[index] = ghg;
                }
            }
            await OnSave();
        }

        private async Task OnActivePotatoGhgChange(PotatoGhg potatoghg)
        {
            // An entry whose Id is not in the list is ignored and nothing is saved.
            var index = projectPotatoQuantification.Ghg.FindIndex(d => d.Id == potatoghg.Id);
            if (index != -1)
            {
                projectPotatoQuantification.Ghg[index] = potatoghg;
                await OnSave();
                StateHasChanged();
            }
        }
        private async Task OnSave()
        {
            try
            {
                // The working list is copied back onto the plan first, so the command's Data
                // carries the current entries.
                ProjectDesignReviewPlan.ProjectGhgQuantification.Potato = projectPotatoQuantification;
                var commnad = new EditPdrpRequestCommand()
                {
                    Id = ProjectDesignReviewPlan.Id,
                    PartitionId = ProjectDesignReviewPlan.ProjectPeriodId,
                    Data = new KeyValuePair<string, object>("ProjectPotatoQuantification", ProjectDesignReviewPlan.ProjectGhgQuantification.Potato),
                    Section = "projectGhgQuantification/potato"
                };
                var result = await Mediatr.Send(commnad);
                if (result.Data.IsSuccess == true)
                {
                    Toaster.Add("Your changes were submitted.", MudBlazor.Severity.Success);
                }
                else
                {
                    // A failed result is thrown so that it takes the same path as other errors: it
                    // is logged to the console and an error snackbar is shown.
                    throw new Exception(result.Data.Message);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                Toaster.Add("We were unable to process your submission. Please, try later.", MudBlazor.Severity.Error);
            }
            // Recomputed after every save attempt, whether it succeeded or failed.
            isEditable = (ProjectDesignReviewPlan.Status != "approved");
        }

    }
}
