/*
 * Wraps an edit form in a temporary MudDrawer, 650px wide, that slides in from the end edge, and
 * keeps its Open state bindable in two directions. When the drawer reports a change to its open
 * state, OnCloseDrawer stores the new value and raises this component's OpenChanged, so a parent
 * using @bind-Open stays in step. When the form is created, its instance is captured, and
 * PrepareAsync passes a claim id and a project period id to it, with empty strings for the other
 * five arguments. PrepareAsync does nothing until the first render has captured the form.
 */
using System.Threading.Tasks;

using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

using MudBlazor;

namespace Zaldetor.Web.UI.Commons.Client.Shared.CreditClaims
{
    ///<inheritdoc />
    public class FCRUEditDrawer : ComponentBase
    {
        /// <summary>
        /// Set by the component reference capture in BuildRenderTree, so it is null until the
        /// drawer has rendered once.
        /// </summary>
        private FCRUEditForm FCRUEditForm;

        //Used to pass variables that the drawer opens and closes
        ///<inheritdoc />
        [Parameter]
        public bool Open { get; set; }

        ///<inheritdoc />
        [Parameter]
        public EventCallback<bool> OpenChanged { get; set; }

        /// <summary>
        /// Despite its name, close holds the new open state reported by the drawer: true when it
        /// opens, false when it closes.
        /// </summary>
        protected virtual async Task OnCloseDrawer(bool close)
        {
            // Open is a parameter, so the parent overwrites this value on its next render; raising
            // OpenChanged next is what lets the parent keep the new state.
            Open = close;

            await OpenChanged.InvokeAsync(Open);
        }

        ///<inheritdoc />
        public async Task PrepareAsync(string claimId, string projectPeriodId)
        {
            // A call made before the first render is skipped silently, and it is not retried
            // later.
            if (FCRUEditForm != null)
            {
                await FCRUEditForm.PrepareAsync(
                    claimId,
                    projectPeriodId,
                    string.Empty,
                    string.Empty,
                    string.Empty,
                    string.Empty,
                    string.Empty);
            }
        }

        ///<inheritdoc />
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.OpenComponent<MudDrawer>(0);
            __builder.AddAttribute(1, "Width", "650px");
            __builder.AddAttribute(2, "Elevation", 1);
            __builder.AddAttribute(3, "Style", "background: #FAFAFA;");
            __builder.AddAttribute(4, "Anchor", Anchor.End);
            __builder.AddAttribute(5, "Variant", DrawerVariant.Temporary);
            __builder.AddAttribute(6, "Open", Open);
            __builder.AddAttribute(7, "OpenChanged", EventCallback.Factory.Create<bool>(this, e => OnCloseDrawer(e)));
            __builder.AddAttribute(8, "ChildContent", (RenderFragment)(__builder2 =>
            {
                __builder2.OpenComponent<FCRUEditForm>(9);
                __builder2.AddAttribute(10, "LGFirst", 0);
                __builder2.AddAttribute(11, "LGSecond", 11);
                __builder2.AddAttribute(12, "LGThird", 0);
                // Keeps the form instance so PrepareAsync can reach it.
                __builder2.AddComponentReferenceCapture(13, __value => FCRUEditForm = (FCRUEditForm)__value);
                __builder2.CloseComponent();
            }

            ));
            __builder.CloseComponent();
        }
    }
}
