/*
 * Shows a plain message dialog. ContentText fills a scrolling body, and a single Ok button ends
 * the dialog through the MudDialogInstance that MudBlazor's dialog host cascades in.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;

namespace Zaldetor.Web.UI.Commons.Client.CFT.GHG.Shared {
    public class CommonDialog : ComponentBase {
        protected override void BuildRenderTree(RenderTreeBuilder builder) {
            builder.OpenComponent<MudBlazor.MudDialog>(0);
            builder.AddAttribute(1, "DialogContent", (RenderFragment)(content => {
                content.OpenComponent<MudContainer>(0);
                // Vertical scrolling keeps long text inside the dialog instead of stretching it.
                content.AddAttribute(1, "Style", "overflow-y: scroll");
                content.AddAttribute(2, "ChildContent", (RenderFragment)(container => {
                    container.OpenComponent<MudText>(0);
                    container.AddAttribute(1, "Class", "mt-2");
                    container.AddAttribute(2, "Typo", Typo.subtitle1);
                    // ContentText is wrapped in MarkupString, so any tags in it are rendered as
                    // HTML rather than shown as literal text.
                    container.AddAttribute(3, "ChildContent", (RenderFragment)(text => text.AddContent(0, new MarkupString(ContentText))));
                    container.CloseComponent();
                }));
                content.CloseComponent();
            }));
            builder.AddAttribute(2, "DialogActions", (RenderFragment)(actions => {
                actions.OpenComponent<MudButton>(0);
                actions.AddAttribute(1, "Color", Color.Primary);
                actions.AddAttribute(2, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, Close));
                actions.AddAttribute(3, "ChildContent", (RenderFragment)(label => label.AddContent(0, "Ok")));
                actions.CloseComponent();
            }));
            builder.CloseComponent();
        }

        [CascadingParameter]
        MudDialogInstance MudDialog { get; set; }

        /// <summary>
        /// Ends the dialog instance that hosts this component.
        /// </summary>
        void Close() => MudDialog.Close();

        [Parameter]
        public string ContentText { get; set; } = string.Empty;
    }
}
