/*
 * PrepareAsync loads the plan's dairy quantification, and when the current address points below
 * the dairy path it opens the add/edit drawer for the estimate matching GhgId, or an empty one.
 * Changes come from two places: the drawer (OnCreateDairy) and the listed items
 * (OnActiveDairyGhgChange). Both update the shared estimate list in place and then call OnSave.
 * OnSave writes the whole dairy section back to the plan through a single MediatR command and
 * shows a success or failure notice.
 */
using Zaldetor.Model.CFT.Dairys;
using Zaldetor.Model.Projects.PDRP;
using Zaldetor.Model.Projects.PDRP.GHG;
using Zaldetor.Web.UI.Commons.Client.Commands;
using Zaldetor.Web.UI.Commons.Client.Helper;
using Zaldetor.Web.UI.Commons.Client.Shared.Misc.BackDrawer;
using Zaldetor.Web.UI.Commons.Client.Units;
using Zaldetor.Web.UI.Shared.Constants;
using MediatR;
using Microsoft.AspNetCore.Components;
using MudBlazor;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Zaldetor.Web.UI.Commons.Client.Shared.CreditClaims.GHG.Dairy
{
    public partial class ProjectDairyView : BaseDrawerComponent
    {
        [Inject] private ISnackbar Toaster { get; set; }
        [Inject] private NavigationManager NavigationManager { get; set; }
        [Inject] private IMediator Mediatr { get; set; }
        public string GhgId { get; set; }
        public ProjectDesignReviewPlan ProjectDesignReviewPlan { get; set; } = new ProjectDesignReviewPlan();
        /// <summary>
        /// Once PrepareAsync runs, this is the same object as the plan's Dairy quantification, so
        /// list edits change the plan directly, and the totals in the markup are summed from it.
        /// </summary>
        private ProjectDairyQuantification projectDairyQuantification = new ProjectDairyQuantification();
        private bool isEditable;
        private DairyGhgDrawer DairyViewEdit;
        private bool viewDairyEdit;
        private bool isOpenPanel = true;
        private string Uri = "";

        public async Task PrepareAsync(ProjectDesignReviewPlan projectDesignReviewPlan, string backTitle, string ghgId, string uri)
        {
            BackTitle = backTitle;
            ProjectDesignReviewPlan = projectDesignReviewPlan;
            GhgId = ghgId;
            Uri = uri;
            projectDairyQuantification = ProjectDesignReviewPlan.ProjectGhgQuantification.Dairy;
            isEditable = ProjectDesignReviewPlan.Status != "approved";
            await NavigateToFormAction();
            StateHasChanged();
        }

        private async Task NavigateToFormAction()
        {
            // The trailing slash matters: the parent passes an address ending in "/project/dairy",
            // so only a deeper address such as ".../project/dairy/{id}" opens the form on load.
            if (NavigationManager.Uri.Contains("/dairy/"))
            {
                viewDairyEdit = true;
                if (!string.IsNullOrEmpty(GhgId))
                {
                    // When no estimate has this id, FirstOrDefault gives null, and the form is
                    // prepared with no estimate but still with the id.
                    var ghg = projectDairyQuantification.Ghg.Where(c => c.Id == GhgId).FirstOrDefault();
                    await DairyViewEdit.PrepareAsync(true, BackTitle, ghg, Uri, GhgId, true);
                }
                else
                {
                    await DairyViewEdit.PrepareAsync(true, BackTitle, null, Uri, null, true);
                }
            }
        }

        private async void OnCreateDairy(DairyGhg ghg)
        {
            // New estimates get a fresh Guid and the "pending" status, while existing id and
            // status values are kept.
            ghg.Id = string.IsNullOrEmpty(ghg.Id) ? System.Guid.NewGuid().ToString() : ghg.Id;
            ghg.Status = string.IsNullOrEmpty(ghg.Status) ? "pending" : ghg.Status;

            // A GhgIndex of zero marks a new estimate, which is numbered after the current list,
            // so with 3 estimates it becomes 4 and is appended. Otherwise the estimate with the
            // same Id is replaced; when none matches, nothing changes, but the save still runs.
            if (ghg.GhgIndex == 0)
            {
                ghg.GhgIndex = projectDairyQuantification.Ghg.Count + 1;
                projectDairyQuantification.Ghg.Add(ghg);
            }
            else
            {
                var index = projectDairyQuantification.Ghg.FindIndex(d => d.Id == ghg.Id);
                if (index != -1)
                {
                    projectDairyQuantification.Ghg[index] = ghg;
                }
            }
            await OnSave();
        }

        private async Task OnActiveDairyGhgChange(DairyGhg dairyghg)
        {
            // Unlike OnCreateDairy, an unknown id here skips both the save and the re-render.
            var index = projectDairyQuantification.Ghg.FindIndex(d => d.Id == dairyghg.Id);
            if (index != -1)
            {
                projectDairyQuantification.Ghg[index] = dairyghg;
                await OnSave();
                StateHasChanged();
            }
        }

        private async Task OnSave()
        {
            try
            {
                ProjectDesignReviewPlan.ProjectGhgQuantification.Dairy = projectDairyQuantification;
                var command = new EditPdrpRequestCommand
                {
                    Id = ProjectDesignReviewPlan.Id,
                    PartitionId = ProjectDesignReviewPlan.ProjectPeriodId,
                    Data = new KeyValuePair<string, object>("ProjectDairyQuantification", ProjectDesignReviewPlan.ProjectGhgQuantification.Dairy),
                    Section = "projectGhgQuantification/dairy"
                };

                // The full dairy section is sent each time. A failed response is rethrown so that
                // the catch shows the single error notice. The local list is not rolled back, so
                // the screen keeps the unsaved change.
                var response = await Mediatr.Send(command);

                if (response.Data.IsSuccess)
                {
                    Toaster.Add("Your changes were submitted.", Severity.Success);
                }
                else
                {
                    throw new Exception(response.Data.Message);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                Toaster.Add("We were unable to process your submission. Please, try later.", Severity.Error);
            }
            finally
            {
                isEditable = ProjectDesignReviewPlan.Status != "approved";
            }
        }
    }
}
