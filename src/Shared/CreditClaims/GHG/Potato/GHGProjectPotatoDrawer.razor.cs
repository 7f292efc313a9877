/*
 * Shows a right-anchored, 650px temporary drawer with a back header and a ProjectPotatoView, and
 * fills it on demand through PrepareAsync. PrepareAsync records the title, plan, claim id and base
 * URI, passes the base URI plus "/project/potato" to ChangeUrl, and then forwards the plan and ghg
 * id to the captured view. OpenChanged and the back button only run OnCloseDrawer, while the close
 * button and the view's own close event also notify the parent.
 */
using System.Threading.Tasks;
using Zaldetor.Web.UI.Auditor.Client.Shared.GHG;
using Zaldetor.Web.UI.Commons.Client.Shared.Misc.BackDrawer;
using Zaldetor.Model.Projects.PDRP;
using Microsoft.AspNetCore.Components;
using MudBlazor;
using Microsoft.AspNetCore.Components.Rendering;

namespace Zaldetor.Web.UI.Commons.Client.Shared.CreditClaims.GHG.Potato;

public class GHGProjectPotatoDrawer : BaseGHGComponent
{
    /// <summary>
    /// This stays null until the reference capture during rendering assigns it, which PrepareAsync
    /// relies on.
    /// </summary>
    private ProjectPotatoView? ProjectPotatoView;

    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.OpenComponent<MudDrawer>(0);
        __builder.AddAttribute(1, "Width", "650px");
        __builder.AddAttribute(2, "Style", "background: #FAFAFA;");
        __builder.AddAttribute(3, "Elevation", 1);
        __builder.AddAttribute(4, "Anchor", Anchor.End);
        __builder.AddAttribute(5, "Variant", DrawerVariant.Temporary);
        __builder.AddAttribute(6, "Open", Open);
        __builder.AddAttribute(7, "OpenChanged", EventCallback.Factory.Create<bool>(this, (e) => OnCloseDrawer(e, BaseUri)));
        __builder.AddAttribute(8, "Class", "p-5");
        __builder.AddAttribute(9, "ChildContent", (RenderFragment)(content =>
        {
            content.OpenComponent<BackDrawerComponent>(10);
            content.AddAttribute(11, "Class", "");
            content.AddAttribute(12, "Title", BackTitle);
            content.AddAttribute(13, "OnBack", EventCallback.Factory.Create(this, () => OnCloseDrawer(false, BaseUri)));
            // Unlike OnBack, this handler awaits OnCloseDrawer first and then raises
            // OnCloseDrawerEvent so that the parent learns the drawer was dismissed.
            content.AddAttribute(14, "OnClose", EventCallback.Factory.Create(this, async () => { await OnCloseDrawer(false, BaseUri); await this.OnCloseDrawerEvent.InvokeAsync(); }));
            content.CloseComponent();

            content.OpenComponent<ProjectPotatoView>(16);
            content.AddAttribute(17, "OnCloseDrawerEvent", EventCallback.Factory.Create(this, async () => { await OnCloseDrawer(false, BaseUri); await this.OnCloseDrawerEvent.InvokeAsync(); }));
            content.AddComponentReferenceCapture(18, value => ProjectPotatoView = (ProjectPotatoView)value);
            content.CloseComponent();
        }));
        __builder.CloseComponent();
    }

    /// <summary>
    /// BaseUri is assigned before the route is built, so the drawer and the child get the same
    /// suffix. With the default empty baseUri, the route is "/project/potato".
    /// </summary>
    public async Task PrepareAsync(ProjectDesignReviewPlan projectDesignReviewPlan, string backTitle, string claimId, string ghgId, string baseUri = "")
    {
        BackTitle = backTitle;
        ProjectDesignReviewPlan = projectDesignReviewPlan;
        ClaimId = claimId;
        BaseUri = baseUri;

        ChangeUrl($"{BaseUri}/project/potato");

        await ProjectPotatoView!.PrepareAsync(projectDesignReviewPlan, BackTitle, ghgId, $"{baseUri}/project/potato");
    }

    /// <summary>
    /// This is empty until PrepareAsync runs, so a close before that passes an empty base URI to
    /// OnCloseDrawer.
    /// </summary>
    private string BaseUri = string.Empty;
}
