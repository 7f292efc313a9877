/*
 * A Blazor dialog component shows one feed additive and, on request, passes that same model back
 * to its parent for removal.
 */
using Zaldetor.Web.UI.Commons.Client.CFT.Dairys;
using Zaldetor.Web.UI.Commons.Client.CFT.Models.Misc;
using Microsoft.AspNetCore.Components;
using System;

namespace Zaldetor.Web.UI.Commons.Client.CFT.GHG.Shared
{
	public partial class FeedAdditivesView : CommonDialogComponent
	{
		[Parameter]
		public FeedAdditiveFormModel FeedAdditive { get; set; } = new FeedAdditiveFormModel();

		[Parameter]
		public Action<FeedAdditiveFormModel> OnRemoveAction { get; set; }
		[Parameter] public int Index { get; set; } //for ui
		[Parameter]
		public bool IsEditable { get; set; } = true;

		public void OnRemoveFeedAdditive()
		{
			// The parent must set OnRemoveAction, or this call throws.
			OnRemoveAction.Invoke(FeedAdditive);

		}
	}
}
