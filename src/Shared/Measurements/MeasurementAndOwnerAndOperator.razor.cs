/*
 * Backs a Blazor component for one measurement: it builds a map link from the project's
 * coordinates, copies a phone or email to the clipboard with a confirmation toast, and moves to
 * the admin view pages of the measurement or its project. Measurement defaults to a new instance.
 */
using Zaldetor.CosmosDB.Extensions;
using Zaldetor.Model.Measurements;
using Zaldetor.Web.UI.Commons.Client.Service;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;

namespace Zaldetor.Web.UI.Commons.Client.Shared.Measurements
{
	public partial class MeasurementAndOwnerAndOperator : ComponentBase
	{
		[Inject] NavigationManager NavigationManager { get; set; }
		[Inject] ISnackbar Toaster { get; set; }
		[Inject] BrowserService BrowserService { get; set; }
		[Inject] PageStateService PageStateService { get; set; }
		[Parameter] public bool CanViewDetails { get; set; }
		[Parameter] public Measurement Measurement { get; set; } = new Measurement();
		[Parameter] public bool isLoading { get; set; }

		private async void OpenMap()
		{
			// Invariant formatting keeps '.' as the decimal separator under any culture, so a
			// latitude of 52.5 stays "52.5" in the query, not "52,5".
			await BrowserService.OpenLinkAsync(System.FormattableString.Invariant($"https://www.google.com/maps?q={Measurement.Project.Address.Latitude},{Measurement.Project.Address.Longitude}"));
		}

		private async void CallPhone(string name, string phone)
		{
			// A null or empty phone does nothing: nothing is copied and no toast is shown.
			if (!string.IsNullOrEmpty(phone))
			{
				await BrowserService.CopyToClipboardAsync(phone);
				Toaster.Add($"{name}'s phone was copied to clipboard!", Severity.Info);
			}
		}

		private async void SendEmail(string name, string email)
		{
			if (!string.IsNullOrEmpty(email))
			{
				await BrowserService.CopyToClipboardAsync(email);
				Toaster.Add($"{name}'s email was copied to clipboard!", Severity.Info);
			}
		}

		private void ViewMeasurement()
		{
			NavigationManager.NavigateTo($"/admin/measurements/{Measurement.Id}/view");
		}

		private void ViewProject()
		{
			// Measurement.Project must be set before this is called.
			NavigationManager.NavigateTo($"/admin/projects/{Measurement.Project.Id}/view");
		}
	}

}
