/*
 * Shows the project crop GHG view inside a temporary right-hand MudDrawer with a back and close
 * header. PrepareAsync copies the review plan, claim id and title into the shared base state. It
 * then forwards the plan to the embedded ProjectCropView under the route base URI plus
 * "/project/crop". Back, close and the view's own close request all go through OnCloseDrawer with
 * the stored BaseUri, and only the close paths also raise OnCloseDrawerEvent to the parent.
 */
using System.Threading.Tasks;
using Zaldetor.Model.Projects.PDRP;
using Zaldetor.Web.UI.Auditor.Client.Shared.GHG;
using Zaldetor.Web.UI.Commons.Client.Shared.Misc.BackDrawer;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;

namespace Zaldetor.Web.UI.Commons.Client.Shared.CreditClaims.GHG.Crop
{
    public class GHGProjectCropDrawer : BaseGHGComponent
    {
        /// <summary>
        /// Assigned by the reference capture during rendering, so it stays null until the drawer
        /// has rendered once; PrepareAsync calls into it and relies on that.
        /// </summary>
        private ProjectCropView ProjectCropView;
        /// <summary>
        /// Prefix for every route this drawer builds; it is empty by default, so the child route
        /// then becomes "/project/crop".
        /// </summary>
        private string BaseUri = string.Empty;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MudDrawer>(0);
            builder.AddAttribute(1, "Width", "650px");
            builder.AddAttribute(2, "Style", "background: #FAFAFA;");
            builder.AddAttribute(3, "Elevation", 1);
            builder.AddAttribute(4, "Anchor", Anchor.End);
            builder.AddAttribute(5, "Variant", DrawerVariant.Temporary);
            builder.AddAttribute(6, "Open", Open);
            // Every open-state change reported by MudDrawer, such as a click outside the temporary
            // drawer, is handed to OnCloseDrawer together with the base URI.
            builder.AddAttribute(7, "OpenChanged", EventCallback.Factory.Create<bool>(this, open => OnCloseDrawer(open, BaseUri)));
            builder.AddAttribute(8, "Class", "p-5");
            builder.AddAttribute(9, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenComponent<BackDrawerComponent>(10);
                content.AddAttribute(11, "Class", "");
                content.AddAttribute(12, "Title", BackTitle);
                // Back only closes this drawer, while OnClose below also tells the parent to close
                // its own drawer.
                content.AddAttribute(13, "OnBack", EventCallback.Factory.Create(this, () => OnCloseDrawer(false, BaseUri)));
                content.AddAttribute(14, "OnClose", EventCallback.Factory.Create(this, async () =>
                {
                    await OnCloseDrawer(false, BaseUri);
                    await OnCloseDrawerEvent.InvokeAsync();
                }));
                content.CloseComponent();

                content.OpenComponent<ProjectCropView>(15);
                // A close request from the view is handled like the header's close button: it
                // closes this drawer first, then passes the event upward.
                content.AddAttribute(16, "OnCloseDrawerEvent", EventCallback.Factory.Create(this, async () =>
                {
                    await OnCloseDrawer(false, BaseUri);
                    await OnCloseDrawerEvent.InvokeAsync();
                }));
                content.AddComponentReferenceCapture(17, component => ProjectCropView = (ProjectCropView)component);
                content.CloseComponent();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Must run after the first render, because it calls the captured ProjectCropView. With
        /// baseUri "/claims/7", both ChangeUrl and the view receive "/claims/7/project/crop".
        /// </summary>
        public async Task PrepareAsync(ProjectDesignReviewPlan projectDesignReviewPlan, string backTitle, string claimId, string ghgId, string baseUri = "")
        {
            BackTitle = backTitle;
            ProjectDesignReviewPlan = projectDesignReviewPlan;
            ClaimId = claimId;
            BaseUri = baseUri;

            ChangeUrl(BaseUri + "/project/crop");
            await ProjectCropView.PrepareAsync(projectDesignReviewPlan, BackTitle, ghgId, baseUri + "/project/crop");
        }
    }
}
