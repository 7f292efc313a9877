/*
 * Renders a right-anchored, 900px temporary drawer with a back header, a PotatoView form and a
 * PotatoResults panel, but only while IsViewDrawer is true. The parent calls PrepareAsync, which
 * builds the route base, opens the drawer, loads the given PotatoGhg or starts a blank one, and
 * updates the URL. The form and the results panel get the same PotatoGhg instance, and both the
 * form's change event and the compute request raise OnChange with that instance.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Zaldetor.Web.UI.Commons.Client.CFT.BaseComponents;
using Zaldetor.Model.CFT.Potatos;
using Zaldetor.Web.UI.Commons.Client.CFT.Models.Potatos;
using Zaldetor.Web.UI.Commons.Client.CFT.GHG.Potato;
using Zaldetor.Web.UI.Commons.Client.CFT.GHG.Results;
using Zaldetor.Web.UI.Commons.Client.Shared.Misc.BackDrawer;
using Zaldetor.Model.Projects.PDRP;
using Microsoft.AspNetCore.Components;
using MudBlazor;
using Microsoft.AspNetCore.Components.Rendering;
using Zaldetor.Web.UI.Commons.Client.Helper;

namespace Zaldetor.Web.UI.Commons.Client.Shared.CreditClaims.GHG.Potato;

public class PotatoGhgDrawer : CFTBaseComponent
{
    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        // When IsViewDrawer is false, nothing renders at all, not even a closed drawer.
        if (IsViewDrawer)
        {
            __builder.OpenComponent<MudDrawer>(0);
            __builder.AddAttribute(1, "Class", "custom-drawer-pointer");
            __builder.AddAttribute(2, "Width", "900px");
            __builder.AddAttribute(3, "Elevation", 1);
            __builder.AddAttribute(4, "Anchor", Anchor.End);
            __builder.AddAttribute(5, "Variant", DrawerVariant.Temporary);
            __builder.AddAttribute(6, "Open", Open);
            __builder.AddAttribute(7, "OpenChanged", EventCallback.Factory.Create<bool>(this, (e) => OnCloseDrawer(e, baseURI)));
            __builder.AddAttribute(8, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenComponent<BackDrawerComponent>(9);
                content.AddAttribute(10, "Class", "ml-6 mr-6 mt-1");
                content.AddAttribute(11, "Title", BackTitle);
                content.AddAttribute(12, "OnBack", EventCallback.Factory.Create(this, () => OnCloseDrawer(false, baseURI)));
                content.AddAttribute(13, "OnClose", EventCallback.Factory.Create(this, async () => { await OnCloseDrawer(false, baseURI); await OnCloseDrawerEvent.InvokeAsync(); }));
                content.CloseComponent();

                content.OpenComponent<PotatoView>(15);
                content.AddAttribute(17, "YearOption", YearOption);
                content.AddAttribute(18, "PotatoData", PotatoData);
                content.AddAttribute(20, "PotatoGhg", PotatoGhg);
                content.AddAttribute(21, "IsEditable", IsEditable);
                content.AddAttribute(22, "ProjectDesignReviewPlan", ProjectDesignReviewPlan);
                // The bool from the form is ignored; the current PotatoGhg is always what gets
                // forwarded.
                content.AddAttribute(23, "OnChange", EventCallback.Factory.Create<bool>(this, async (e) => { await OnSubmit(); }));
                content.AddAttribute(24, "FormAction", FormAction);
                content.CloseComponent();

                content.OpenComponent<PotatoResults>(26);
                content.AddAttribute(27, "OnCompute", EventCallback.Factory.Create(this, OnComputeResult));
                content.AddAttribute(28, "PotatoGhg", PotatoGhg);
                content.CloseComponent();
            }));
            __builder.CloseComponent();
        }
    }

    [Parameter]
    public bool IsViewDrawer { get; set; }

    [Parameter]
    public PotatoGhg PotatoGhg { get; set; } = new PotatoGhg();

    [Parameter]
    public bool IsEditable { get; set; } = true;

    [Parameter]
    public EventCallback<PotatoGhg> OnChange { get; set; }

    [Parameter]
    public string YearOption { get; set; } = string.Empty;

    [Parameter]
    public ProjectDesignReviewPlan ProjectDesignReviewPlan { get; set; } = new ProjectDesignReviewPlan();

    [Parameter]
    public FormAction FormAction { get; set; }

    /// <summary>
    /// PrepareAsync assigns IsViewDrawer and PotatoGhg directly even though both are parameters, so
    /// a later parent re-render that passes them can replace these values.
    /// </summary>
    public async Task PrepareAsync(bool isViewDrawer, string backTitle, PotatoGhg potatoGhg, string uri, string ghgId = null, bool useDefaultBaseUri = false)
    {
        // The string result of the JS call to disableOutsideDrawerClick is discarded.
        await JSRuntime.InvokeAsync<string>("disableOutsideDrawerClick", new[] { string.Empty });

        BackTitle = backTitle;
        IsViewDrawer = isViewDrawer;

        if (useDefaultBaseUri)
        {
            baseURI = uri;
        }
        else
        {
            baseURI = NavigationManager.Uri.Split(ProjectDesignReviewPlan.Id).FirstOrDefault() + ProjectDesignReviewPlan.Id + "/" + uri;
            if (baseURI.Contains(NavigationManager.BaseUri, StringComparison.OrdinalIgnoreCase))
            {
                baseURI = baseURI.Replace(NavigationManager.BaseUri, string.Empty);
            }
        }

        Open = true;
        // An existing record gets its PotatoData wrapped in a form model; a null record gets fresh
        // objects and a "/create" route.
        if (potatoGhg is not null)
        {
            PotatoGhg = potatoGhg;
            PotatoData = new PotatoDataFormModel(PotatoGhg.PotatoData);

            // If ghgId is left null, the route ends with a bare trailing slash.
            ChangeUrl($"{baseURI}/{ghgId}");
        }
        else
        {
            PotatoGhg = new PotatoGhg();
            PotatoData = new PotatoDataFormModel();

            ChangeUrl($"{baseURI}/create");
        }

        // A method called from the parent does not trigger a Blazor re-render by itself, so this
        // call is needed to show the opened drawer.
        StateHasChanged();

    }

    /// <summary>
    /// This notifies the parent with the same shared PotatoGhg that the results panel displays.
    /// </summary>
    private async Task OnComputeResult()
    {
        await OnChange.InvokeAsync(PotatoGhg);
    }

    private async Task OnSubmit()
    {
        await OnChange.InvokeAsync(PotatoGhg);
    }

    private bool IsShow = true;
    private string baseURI = string.Empty;
    /// <summary>
    /// Set up front so PotatoView receives a non-null model before PrepareAsync first runs.
    /// </summary>
    private PotatoDataFormModel PotatoData = new PotatoDataFormModel();

    private void OnShowResult(bool value)
    {
        IsShow = value;
    }
}
