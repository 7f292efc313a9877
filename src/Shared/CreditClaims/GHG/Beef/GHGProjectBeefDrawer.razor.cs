/*
 * Hosts the project beef GHG view inside a temporary drawer anchored at the end of the screen,
 * with a back/close header above it. A caller must first call PrepareAsync, which stores the
 * titles, plan and claim on the base component, updates the URL with "/project/beef" and passes
 * the same data down to the inner view. Every closing path goes through OnCloseDrawer with the
 * stored BaseUri. Close and the inner view's close event also raise OnCloseDrawerEvent so the
 * parent learns of it, while Back only closes.
 */
using Zaldetor.Model.Projects.PDRP;
using Zaldetor.Web.UI.Auditor.Client.Shared.GHG;
using Zaldetor.Web.UI.Commons.Client.Shared.Misc.BackDrawer;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;

namespace Zaldetor.Web.UI.Commons.Client.Shared.CreditClaims.GHG.Beef
{
    public class GHGProjectBeefDrawer : BaseGHGComponent
    {
        private string BaseUri = string.Empty;
        private ProjectBeefView ProjectBeefView;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MudDrawer>(0);
            builder.AddAttribute(1, "Width", "650px");
            builder.AddAttribute(2, "Style", "background: #FAFAFA;");
            builder.AddAttribute(3, "Elevation", 1);
            builder.AddAttribute(4, "Anchor", Anchor.End);
            builder.AddAttribute(5, "Variant", DrawerVariant.Temporary);
            builder.AddAttribute(6, "Open", Open);
            // Closing the drawer by clicking outside it comes back as false and goes through the
            // same OnCloseDrawer path as Back, using the BaseUri saved by PrepareAsync.
            builder.AddAttribute(7, "OpenChanged", EventCallback.Factory.Create<bool>(this, open => OnCloseDrawer(open, BaseUri)));
            builder.AddAttribute(8, "Class", "p-5");
            builder.AddAttribute(9, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenComponent<BackDrawerComponent>(10);
                content.AddAttribute(11, "Class", "");
                content.AddAttribute(12, "Title", BackTitle);
                content.AddAttribute(13, "OnBack", EventCallback.Factory.Create(this, () => OnCloseDrawer(false, BaseUri)));
                // Close both closes this drawer and forwards the event upward, so the host can
                // also react. Back skips that second step.
                content.AddAttribute(14, "OnClose", EventCallback.Factory.Create(this, async () =>
                {
                    await OnCloseDrawer(false, BaseUri);
                    await OnCloseDrawerEvent.InvokeAsync();
                }));
                content.CloseComponent();

                content.OpenComponent<ProjectBeefView>(15);
                content.AddAttribute(16, "OnCloseDrawerEvent", EventCallback.Factory.Create(this, async () =>
                {
                    await OnCloseDrawer(false, BaseUri);
                    await OnCloseDrawerEvent.InvokeAsync();
                }));
                // The reference is only filled in once the drawer has rendered its content, so
                // PrepareAsync must not run before that render or ProjectBeefView is still null.
                content.AddComponentReferenceCapture(17, view => ProjectBeefView = (ProjectBeefView)view);
                content.CloseComponent();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// An empty baseUri gives the relative path "/project/beef" for both this drawer and the
        /// inner view.
        /// </summary>
        public async Task PrepareAsync(ProjectDesignReviewPlan projectDesignReviewPlan, string backTitle , string claimId, string ghgId, string baseUri = "")
        {
            this.BackTitle = backTitle;
            this.ProjectDesignReviewPlan = projectDesignReviewPlan;
            this.ClaimId = claimId;
            BaseUri = baseUri;
            this.ChangeUrl(BaseUri + "/project/beef");
            // The inner view gets the URL with "/project/beef" already appended, so its nested
            // links extend this path.
            await this.ProjectBeefView.PrepareAsync(projectDesignReviewPlan,BackTitle, ghgId, baseUri+"/project/beef");
        }
    }
}
