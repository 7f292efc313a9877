/*
 * Renders a right-anchored temporary MudDrawer whose only content is a BaselineLivestockView,
 * captured by reference so PrepareAsync can forward data to it. PrepareAsync stores the plan,
 * claim and base path, changes the address to the livestock path, then prepares the child view.
 * Closing the drawer hands the stored base path to OnCloseDrawer.
 */
using System;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Flurl;
using Zaldetor.Model.Projects.PDRP;
using Zaldetor.Web.UI.Auditor.Client.Shared.GHG;
using MudBlazor;

namespace Zaldetor.Web.UI.Commons.Client.Shared.CreditClaims.GHG.Livestock;

public class GHGBaselineLivestockDrawer : BaseGHGComponent
{
    /// <summary>
    /// Assigned by the reference capture inside ChildContent, so it stays null until that content
    /// has rendered.
    /// </summary>
    private BaselineLivestockView BaselineLivestockView;

    /// <summary>
    /// Kept so that closing the drawer gets the same base path that PrepareAsync used; it is empty
    /// until PrepareAsync sets it.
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
        // The lambda reads BaseUri when the drawer closes, not when the tree is built, so it
        // always sees the latest path.
        builder.AddAttribute(7, "OpenChanged", EventCallback.Factory.Create<bool>(this, open => OnCloseDrawer(open, BaseUri)));
        builder.AddAttribute(8, "Class", "p-5");
        builder.AddAttribute(9, "ChildContent", (RenderFragment)(content =>
        {
            content.OpenComponent<BaselineLivestockView>(10);
            content.AddComponentReferenceCapture(11, reference => BaselineLivestockView = (BaselineLivestockView)reference);
            content.CloseComponent();
        }));
        builder.CloseComponent();
    }

    public async Task PrepareAsync(ProjectDesignReviewPlan projectDesignReviewPlan, string claimId, string ghgId, string baseUri = "")
    {
        ProjectDesignReviewPlan = projectDesignReviewPlan;
        ClaimId = claimId;

        BaseUri = baseUri;

        ChangeUrl(BaseUri + "/baseline/livestock");

        // For example, a baseUri of "/claims/7" gives the child the path
        // "/claims/7/baseline/livestock".
        await BaselineLivestockView.PrepareAsync(projectDesignReviewPlan, ghgId, baseUri + "/baseline/livestock");
    }
}
