/*
 * Blazor component for one feed entry of a livestock feed mix: on initialization it writes the
 * Label into the entry's herd section, and removal hands the entry to the parent's callback.
 */
using Zaldetor.Web.UI.Commons.Client.CFT.Livestock;
using Zaldetor.Web.UI.Commons.Client.CFT.Models.Livestocks;
using Microsoft.AspNetCore.Components;
using System;

namespace Zaldetor.Web.UI.Commons.Client.CFT.GHG.Livestock
{
    public partial class FeedMixView : ComponentBase
    {
        [Parameter]
        public required Action<FeedComponentsFormModel> OnRemoveAction { get; set; }
        [Parameter]
        public int Index { get; set; }
        protected override void OnInitialized()
        {
            // Runs once, so a Label the parent changes later is not copied into herd_section.
            FeedComponent.herd_section = Label;
        }
        public void OnRemoveFeed()
        {
            OnRemoveAction.Invoke(FeedComponent);
        } 

        [Parameter]
        public FeedComponentsFormModel FeedComponent { get; set; } = new FeedComponentsFormModel();

        [Parameter]
        public bool IsEditable { get; set; } = true;

        [Parameter]
        public string Label { get; set; } = string.Empty;
    }
}
