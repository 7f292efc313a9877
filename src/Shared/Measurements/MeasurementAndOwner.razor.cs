/*
 * Renders a MudBlazor card summarising one measurement: the project title, the scan due date, the
 * project address, and the owner's name, phone and email. It can also show navigation buttons and
 * a KML export button. BuildRenderTree builds the tree by hand and hands the card body to
 * BuildCardContent, which calls small helpers for buttons, headings and info rows. Each clickable
 * element calls a handler on this component: the address opens a map link, phone and email are
 * copied to the clipboard with a snackbar notice, the detail buttons navigate within the admin
 * area, and export sends a MediatR command and downloads the returned file.
 */
using System;
using Zaldetor.Model.Measurements;
using Zaldetor.CosmosDB.Extensions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using BlazorDownloadFile;
using MudBlazor;
using Geocoding.Google;
using Microsoft.Extensions.Configuration;
using Zaldetor.Web.UI.Commons.Client.Service;
using Zaldetor.Web.UI.Commons.Client.Commands;
using MediatR;
using Zaldetor.Web.UI.Commons.Client.Shared.Misc;

namespace Zaldetor.Web.UI.Commons.Client.Shared.Measurements
{
    public class MeasurementAndOwner : ComponentBase
    {
        /// <summary>
        /// SVG path markup passed as the Icon parameter of the address row's MudIconButton; the
        /// phone and email constants below are used the same way.
        /// </summary>
        private const string PlaceIcon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M12 2C8.13 2 5 5.13 5 9c0 5.25 7 13 7 13s7-7.75 7-13c0-3.87-3.13-7-7-7zm0 9.5c-1.38 0-2.5-1.12-2.5-2.5s1.12-2.5 2.5-2.5 2.5 1.12 2.5 2.5-1.12 2.5-2.5 2.5z\"/>";
        private const string PhoneIcon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M6.62 10.79c1.44 2.83 3.76 5.14 6.59 6.59l2.2-2.2c.27-.27.67-.36 1.02-.24 1.12.37 2.33.57 3.57.57.55 0 1 .45 1 1V20c0 .55-.45 1-1 1-9.39 0-17-7.61-17-17 0-.55.45-1 1-1h3.5c.55 0 1 .45 1 1 0 1.25.2 2.45.57 3.57.11.35.03.74-.25 1.02l-2.2 2.2z\"/>";
        private const string EmailIcon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M20 4H4c-1.1 0-1.99.9-1.99 2L2 18c0 1.1.9 2 2 2h16c1.1 0 2-.9 2-2V6c0-1.1-.9-2-2-2zm0 4l-8 5-8-5V6l8 5 8-5v2z\"/>";

        #region Injects

        [Inject]
        private IBlazorDownloadFileService DownloadFileService { get; set; }
        [Inject]
        private NavigationManager NavigationManager { get; set; }

        [Inject]
        private ISnackbar Toaster { get; set; }

        [Inject]
        private IMediator Mediator { get; set; }

        [Inject]
        private BrowserService BrowserService { get; set; }

        #endregion


        #region Components

        /// <summary>
        /// Defaults to a new instance, but rendering dereferences Project, Project.Address and
        /// Project.ProjectOwner, so the bound measurement must have all three set.
        /// </summary>
        [Parameter]
        public Measurement Measurement { get; set; } = new Measurement();

        /// <summary>
        /// When false, the Export KML button is left out of the render tree entirely rather than
        /// disabled.
        /// </summary>
        [Parameter]
        public bool CanExportKml { get; set; }

        /// <summary>
        /// When false, both detail navigation buttons are left out of the render tree.
        /// </summary>
        [Parameter]
        public bool CanViewDetails { get; set; }

        #endregion


        #region Layout

        /// <summary>
        /// The card body is passed as a RenderFragment pointing at BuildCardContent, so its frames
        /// are emitted when MudCardContent renders its child content.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MudCard>(0);
            builder.AddAttribute(1, "Elevation", 3);
            builder.AddAttribute(2, "Style", "padding: 8px");
            builder.AddAttribute(3, "ChildContent", (RenderFragment)(card =>
            {
                card.OpenComponent<MudCardContent>(0);
                card.AddAttribute(1, "ChildContent", (RenderFragment)BuildCardContent);
                card.CloseComponent();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Sequence numbers are hard-coded and rise in source order so Blazor's diff can match
        /// frames across renders, even when the optional blocks appear or disappear. Each helper
        /// call sits inside OpenRegion/CloseRegion, which gives the helper its own sequence space,
        /// so every helper can restart at 0 without clashing with the numbers here.
        /// </summary>
        private void BuildCardContent(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MudText>(0);
            builder.AddAttribute(1, "style", "margin: 8px; word-break: break-word");
            builder.AddAttribute(2, "Typo", Typo.h4);
            builder.AddAttribute(3, "ChildContent", (RenderFragment)(title => title.AddContent(0, Measurement.Project.Title)));
            builder.CloseComponent();

            if (CanViewDetails)
            {
                builder.OpenElement(4, "div");
                builder.AddAttribute(5, "style", "padding: 8px; display: inline-grid; width: 100%");
                builder.OpenRegion(6);
                // ViewMeasurement and ViewProject are passed as plain Actions; AddDetailsButton
                // adapts them to the button's callback type.
                AddDetailsButton(builder, null, "View Measurement Details", ViewMeasurement);
                builder.CloseRegion();
                builder.AddMarkupContent(7, "\r\n                ");
                builder.OpenRegion(8);
                AddDetailsButton(builder, "mt-4", "View Project Details", ViewProject);
                builder.CloseRegion();
                builder.CloseElement();
            }

            builder.OpenElement(9, "div");
            builder.AddAttribute(10, "class", "center-content-vertical spread-content");
            builder.AddAttribute(11, "style", "word-break: break-word; padding: 8px; width: 100%");
            builder.AddMarkupContent(12, "<span>Scan Due Date:</span>\r\n            ");
            builder.OpenElement(13, "span");
            // ScanDueDate is a long value that LongExtensions.ToDateString turns into display
            // text.
            builder.AddContent(14, LongExtensions.ToDateString(Measurement.ScanDueDate));
            builder.CloseElement();
            builder.CloseElement();

            builder.AddMarkupContent(15, "\r\n        ");
            builder.OpenRegion(16);
            AddHeading(builder, "Address");
            builder.CloseRegion();

            builder.AddMarkupContent(17, "\r\n        ");
            builder.OpenRegion(18);
            // Only rows given an icon get a clickable button; here the icon opens the map, while
            // the owner name row below passes null for both icon and callback and renders text
            // only.
            AddInfoRow(builder, Measurement.Project.Address.ToString(), "break-word", PlaceIcon, OpenMap);
            builder.CloseRegion();

            builder.AddMarkupContent(19, "\r\n        ");
            builder.OpenRegion(20);
            AddHeading(builder, "Owner");
            builder.CloseRegion();

            builder.AddMarkupContent(21, "\r\n        ");
            builder.OpenRegion(22);
            AddInfoRow(builder, Measurement.Project.ProjectOwner.Name, "break-word", null, null);
            builder.CloseRegion();

            builder.AddMarkupContent(23, "\r\n        ");
            builder.OpenRegion(24);
            // Phone and email use break-all, which lets long unbroken strings wrap between any two
            // characters instead of overflowing the card.
            AddInfoRow(builder, Measurement.Project.ProjectOwner.Phone, "break-all", PhoneIcon, CallPhone);
            builder.CloseRegion();

            builder.AddMarkupContent(25, "\r\n        ");
            builder.OpenRegion(26);
            AddInfoRow(builder, Measurement.Project.ProjectOwner.Email, "break-all", EmailIcon, SendEmail);
            builder.CloseRegion();

            if (CanExportKml)
            {
                builder.OpenElement(27, "div");
                builder.AddAttribute(28, "style", "padding: 8px; display: inline-grid; width: 100%");
                builder.OpenComponent<MudButton>(29);
                builder.AddAttribute(30, "Style", "width: 100%");
                // Creating the callback with this as receiver makes Blazor re-render this
                // component after ExportKml completes.
                builder.AddAttribute(31, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, ExportKml));
                builder.AddAttribute(32, "Variant", Variant.Outlined);
                builder.AddAttribute(33, "Color", Color.Info);
                builder.AddAttribute(34, "ChildContent", (RenderFragment)(button => button.AddContent(0, "Export KML")));
                builder.CloseComponent();
                builder.CloseElement();
            }
        }

        /// <summary>
        /// Sequence 1 is emitted only when cssClass is non-null, so the first button carries no
        /// Class and the second gets mt-4 spacing. Skipping a number is allowed as long as order
        /// still increases. The Action is wrapped as an EventCallback&lt;string&gt;, and the
        /// handler ignores the string argument.
        /// </summary>
        private void AddDetailsButton(RenderTreeBuilder builder, string cssClass, string text, Action onClick)
        {
            builder.OpenComponent<LoadingButton>(0);
            if (cssClass != null)
            {
                builder.AddAttribute(1, "Class", cssClass);
            }
            builder.AddAttribute(2, "Variant", Variant.Outlined);
            builder.AddAttribute(3, "Color", Color.Secondary);
            builder.AddAttribute(4, "Text", text);
            builder.AddAttribute(5, "LoadingText", "Opening...");
            builder.AddAttribute(6, "OnClick", EventCallback.Factory.Create<string>(this, onClick));
            builder.AddAttribute(7, "ShowArrowIcon", true);
            builder.CloseComponent();
        }

        private void AddHeading(RenderTreeBuilder builder, string text)
        {
            builder.OpenComponent<MudText>(0);
            builder.AddAttribute(1, "Typo", Typo.h6);
            builder.AddAttribute(2, "Style", "margin-left: 8px");
            builder.AddAttribute(3, "ChildContent", (RenderFragment)(heading => heading.AddContent(0, text)));
            builder.CloseComponent();
        }

        /// <summary>
        /// Puts the text first and, when icon is non-null, an outlined icon button beside it whose
        /// click runs onClick. With a null icon, onClick is never read.
        /// </summary>
        private void AddInfoRow(RenderTreeBuilder builder, string text, string wordBreak, string icon, Action onClick)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "center-content-vertical spread-content mb-5");
            builder.AddAttribute(2, "style", "margin: 8px");
            builder.OpenComponent<MudText>(3);
            builder.AddAttribute(4, "Typo", Typo.body1);
            builder.AddAttribute(5, "style", $"word-break: {wordBreak}");
            builder.AddAttribute(6, "ChildContent", (RenderFragment)(content => content.AddContent(0, text)));
            builder.CloseComponent();
            if (icon != null)
            {
                builder.AddMarkupContent(7, "\r\n            ");
                builder.OpenComponent<MudIconButton>(8);
                builder.AddAttribute(9, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, onClick));
                builder.AddAttribute(10, "Class", "ml-2");
                builder.AddAttribute(11, "Icon", icon);
                builder.AddAttribute(12, "Variant", Variant.Outlined);
                builder.AddAttribute(13, "Color", Color.Info);
                builder.AddAttribute(14, "Size", Size.Large);
                builder.CloseComponent();
            }
            builder.CloseElement();
        }

        #endregion


        #region Methods

        /// <summary>
        /// FormattableString.Invariant formats the coordinates with the invariant culture. Latitude
        /// 51.5 and longitude -0.12 therefore give q=51.5,-0.12 even under a comma-decimal culture,
        /// which would otherwise produce q=51,5,-0,12 and make the comma separator ambiguous.
        /// </summary>
        private async void OpenMap()
        {
            await BrowserService.OpenLinkAsync(System.FormattableString.Invariant($"https://www.google.com/maps?q={Measurement.Project.Address.Latitude},{Measurement.Project.Address.Longitude}"));
        }

        /// <summary>
        /// Copies instead of dialling: the number goes to the clipboard and a snackbar names the
        /// owner. A null or empty phone turns the click into a no-op, although the icon button is
        /// still shown.
        /// </summary>
        private async void CallPhone()
        {
            if (!string.IsNullOrEmpty(Measurement.Project.ProjectOwner.Phone))
            {
                await BrowserService.CopyToClipboardAsync(Measurement.Project.ProjectOwner.Phone);
                Toaster.Add($"{Measurement.Project.ProjectOwner.Name}'s phone was copied to clipboard!", Severity.Info);
            }
        }

        /// <summary>
        /// Same flow as CallPhone for the email address, including the no-op when it is null or
        /// empty.
        /// </summary>
        private async void SendEmail()
        {
            if (!string.IsNullOrEmpty(Measurement.Project.ProjectOwner.Email))
            {
                await BrowserService.CopyToClipboardAsync(Measurement.Project.ProjectOwner.Email);
                Toaster.Add($"{Measurement.Project.ProjectOwner.Name}'s email was copied to clipboard!", Severity.Info);
            }
        }

        /// <summary>
        /// Both navigation targets sit under /admin; this one uses the measurement id and
        /// ViewProject uses the project id.
        /// </summary>
        private void ViewMeasurement()
        {
            NavigationManager.NavigateTo($"/admin/measurements/{Measurement.Id}/view");
        }

        private void ViewProject()
        {
            NavigationManager.NavigateTo($"/admin/projects/{Measurement.Project.Id}/view");
        }

        #endregion


        /// <summary>
        /// Sends an ExportAsKmlRequestCommand through MediatR with the measurement id and project
        /// period id, then branches on the IsSuccess flag of the response data.
        /// </summary>
        private async Task ExportKml()
        {
            var response = await Mediator.Send(new ExportAsKmlRequestCommand { MeasurementId = Measurement.Id, ProjectPeriodId = Measurement.ProjectPeriodId });
            // On success the content is downloaded with the KML MIME type. When no file name comes
            // back, the measurement id is used instead, so id m42 gives m42.kml. On failure only
            // an error snackbar is shown.
            if (response.Data.IsSuccess)
                await DownloadFileService.DownloadFile(response.Data.FileName ?? $"{Measurement.Id}.kml", response.Data.Content, "application/vnd.google-earth.kml+xml");
            else
                Toaster.Add("Failed to export KML. Please, try again later.", Severity.Error);
        }
    }
}
