/*
 * Blazor code-behind for one feed component entry: it holds the entry's form model and display
 * settings, and hands that model back to the parent through a callback when removal is requested.
 */
using Zaldetor.Web.UI.Commons.Client.CFT.Misc;
using Zaldetor.Web.UI.Commons.Client.CFT.Models.Dairys;
using Zaldetor.Web.UI.Commons.Client.Forms.Projects.PIN.Model;
using Microsoft.AspNetCore.Components;

namespace Zaldetor.Web.UI.Commons.Client.CFT.GHG.Dairy
{
    public partial class FeedComponentView : ComponentBase
    {
        [Parameter] public FeedComponentFormModel FeedComponents { get; set; } = new FeedComponentFormModel();

        [Parameter] public bool IsEditable { get; set; } = true;

        [Parameter] public string Title { get; set; } = "";

        [Parameter] public required Action<FeedComponentFormModel> OnRemoveAction { get; set; }

        [Parameter] public int Index { get; set; }

        public void OnRemoveFeed()
        {
            // Passes the held model reference so the parent can find which entry to remove.
            OnRemoveAction(FeedComponents);
        }
    }
}
