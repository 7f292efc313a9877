/*
 * Renders a right-anchored temporary drawer containing one edit form, keeps its open state in step
 * with the parent, and passes PrepareAsync on to the captured form.
 */
using System.Threading.Tasks;
using MediatR;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;

namespace Zaldetor.Web.UI.Commons.Client.Shared.CreditClaims
{
    public class VCRUEditDrawer:ComponentBase
    {
        
        [Parameter] public bool Open { get; set; }

        [Parameter] public EventCallback<bool> OpenChanged { get; set; }
        
        /// <summary>
        /// Filled by the reference capture during rendering; null until the drawer content has
        /// rendered.
        /// </summary>
        private VCRUEditForm VCRUEditForm;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MudDrawer>(0);
            builder.AddAttribute(1, "Width", "650px");
            builder.AddAttribute(2, "Elevation", 1);
            builder.AddAttribute(3, "Style", "background: #FAFAFA;");
            builder.AddAttribute(4, "Anchor", Anchor.End);
            builder.AddAttribute(5, "Variant", DrawerVariant.Temporary);
            builder.AddAttribute(6, "Open", Open);
            // A drawer-initiated open or close goes through OnCloseDrawer so the parent's bound
            // value follows.
            builder.AddAttribute(7, "OpenChanged", EventCallback.Factory.Create<bool>(this, OnCloseDrawer));
            builder.AddAttribute(8, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenComponent<VCRUEditForm>(9);
                content.AddComponentReferenceCapture(10, form => VCRUEditForm = (VCRUEditForm)form);
                content.CloseComponent();
            }));
            builder.CloseComponent();
        }
        
        /// <summary>
        /// The argument is the new open state; Open is updated first so the next render matches it.
        /// </summary>
        protected virtual async Task OnCloseDrawer(bool close)
        {
            Open = close;
            await OpenChanged.InvokeAsync(Open);
        }

        public async Task PrepareAsync(string claimId,string projectPeriodId)
        {
            // While no form reference has been captured, the call does nothing, so no claim or
            // period is loaded.
            if (VCRUEditForm !=null)
            {
               await VCRUEditForm.PrepareAsync(claimId, projectPeriodId);
            }
        }
    }
}
