/*
 * Renders a full-width heading, then one full-width grid item per farm in the bound model. Each
 * item wraps a MudForm bound to that farm and checked by one shared validator. The form hosts a
 * per-farm profile form that receives the farm's zero-based position, the farm itself and the
 * editable flag.
 */
using Zaldetor.Web.UI.Commons.Client.Forms.Projects.PDRP.Model;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;
using static Zaldetor.Web.UI.Commons.Client.Forms.Projects.PDRP.Model.ProjectRegionFarmAgProfileFormModel;

namespace Zaldetor.Web.UI.Commons.Client.Forms.Projects.PDRP;

public class ProjectRegionRegenerativeAgProfileForm : ComponentBase 
{
    /// <summary>
    /// Forwarded unchanged to every child farm form.
    /// </summary>
    [Parameter] public bool IsEditable { get; set; } = true;
    [Parameter] public ProjectRegionRegenerativeAgProfileFormModel ProjectRegionRegenerativeAgProfileInput { get; set; } = new();
    /// <summary>
    /// One instance serves every farm's MudForm; only its ValidateValue delegate is handed out.
    /// </summary>
    private readonly ProjectRegionFarmAgProfileFluentValidator projectRegionFarmAgProfileFluentValidator = new();

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Sequence numbers are constants per call site, so each loop pass reuses 9 to 19; with no
        // key set, farm items are matched by order between renders.
        builder.OpenComponent<MudGrid>(0);
        builder.AddAttribute(1, "ChildContent", (RenderFragment)(gridBuilder =>
        {
            gridBuilder.OpenComponent<MudItem>(2);
            gridBuilder.AddAttribute(3, "lg", 12);
            gridBuilder.AddAttribute(4, "ChildContent", (RenderFragment)(headerBuilder =>
            {
                headerBuilder.OpenComponent<MudText>(5);
                headerBuilder.AddAttribute(6, "Typo", Typo.h5);
                headerBuilder.AddAttribute(7, "ChildContent", (RenderFragment)(textBuilder =>
                    textBuilder.AddMarkupContent(8, "<b>Most regenerative farming profile in the region</b>")));
                headerBuilder.CloseComponent();
            }));
            gridBuilder.CloseComponent();

            var farmIndex = 0;
            foreach (var farm in ProjectRegionRegenerativeAgProfileInput.Farms)
            {
                // A per-iteration copy is needed because the fragment runs after the loop;
                // capturing farmIndex directly would give every form 3 when there are 3 farms.
                var index = farmIndex;
                gridBuilder.OpenComponent<MudItem>(9);
                gridBuilder.AddAttribute(10, "lg", 12);
                gridBuilder.AddAttribute(11, "ChildContent", (RenderFragment)(itemBuilder =>
                {
                    itemBuilder.OpenComponent<MudForm>(12);
                    itemBuilder.AddAttribute(13, "Model", (object)farm);
                    // MudForm calls this delegate to validate field values against the farm model.
                    itemBuilder.AddAttribute(14, "Validation", (object)projectRegionFarmAgProfileFluentValidator.ValidateValue);
                    itemBuilder.AddAttribute(15, "ChildContent", (RenderFragment)(formBuilder =>
                    {
                        formBuilder.OpenComponent<ProjectRegionFarmAgProfileForm>(16);
                        // Zero-based, so the first farm receives 0.
                        formBuilder.AddAttribute(17, "Index", (int?)index);
                        formBuilder.AddAttribute(18, "ProjectRegionFarmAgProfileInput", farm);
                        formBuilder.AddAttribute(19, "IsEditable", IsEditable);
                        formBuilder.CloseComponent();
                    }));
                    itemBuilder.CloseComponent();
                }));
                gridBuilder.CloseComponent();
                farmIndex++;
            }
        }));
        builder.CloseComponent();
    }
}
