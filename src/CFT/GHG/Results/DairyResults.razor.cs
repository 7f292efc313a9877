/*
 * Sends the bound DairyGhg's DairyData to the injected dairy API; on success it stores the
 * returned result on that same object, marks it computed and notifies the parent, and on error it
 * shows a snackbar instead.
 */
using System.Threading.Tasks;
using Zaldetor.Model.CFT.Dairys;
using Zaldetor.Web.UI.Commons.Client.CFT.API;
using Zaldetor.Web.UI.Commons.Client.CFT.Result;
using Zaldetor.Web.UI.Commons.Client.Shared.Misc;
using Microsoft.AspNetCore.Components;
using MudBlazor;

namespace Zaldetor.Web.UI.Commons.Client.CFT.GHG.Results
{
    public partial class DairyResults : ComponentBase
    {
        /// <summary>
        /// Triggers update on parent component when result is re-computed
        /// </summary>
        [Parameter]
        public EventCallback OnCompute { get; set; }


        protected async Task ComputeResult()
        {
            var response = await DairyApiCall.GetDairyResult(DairyGhg.DairyData);
            // A null or empty Error counts as success, and only then are the result and status
            // overwritten.
            if (string.IsNullOrEmpty(response.Error))
            {
                DairyGhg.DairyResult = response.DairyResult;
                DairyGhg.Status = "computed";
                // Raised after the state change so the parent sees the new result.
                await OnCompute.InvokeAsync();
            }
            else
            {
                Toaster.Add($"{response.Error}", Severity.Error);
            }
        }

        [Inject]
        private ISnackbar? Toaster { get; set; }

        [Inject]
        private CFTApiDairy DairyApiCall { get; set; }

        [Parameter]
        public DairyGhg DairyGhg { get; set; } = new DairyGhg();
    }
}
