/*
 * Renders shared Blazor components with bUnit against the shared API fixture and checks their
 * markup, callbacks and JS interop calls. Each test gets its data either inline or by sending
 * request commands through the fixture. It renders a component with parameters, then drives it
 * with clicks or direct method calls. The bUnit context is created per test instance and disposed
 * afterwards. The JS interop calls recorded on that context are how browser-side effects, such as
 * URL changes and file downloads, are verified.
 */
using Bunit;
using GoogleMapsComponents.Maps;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;
using Xunit;
using Zaldetor.Model.ContractorOffices;
using Zaldetor.Model.Measurements;
using Zaldetor.Model.Misc;
using Zaldetor.Model.Projects;
using Zaldetor.Model.Projects.PIN;
using Zaldetor.Model.Users;
using Zaldetor.Web.UI.Commons.Client.BrowserTime;
using Zaldetor.Web.UI.Commons.Client.Commands;
using Zaldetor.Web.UI.Commons.Client.Error;
using Zaldetor.Web.UI.Commons.Client.Shared.Measurements;
using Zaldetor.Web.UI.Commons.Client.Shared.Misc;
using Zaldetor.Web.UI.Commons.Client.Shared.Misc.BackDrawer;
using Zaldetor.Web.UI.Commons.Client.Shared.Projects;
using Zaldetor.Web.UI.Commons.Client.Shared.SupportingDocuments;
using Zaldetor.Web.UI.Commons.Client.Shared.Users;
using Zaldetor.Web.UI.Shared.Model;

namespace Zaldetor.Web.UI.Commons.Client.Tests;

/// <summary>The project-area field map, the people and measurement cards, and the widgets.</summary>
[Collection("api")]
public class SharedViewsTests : IAsyncDisposable
{
    private readonly ApiFixture api;
    private readonly BunitContext ctx;

    public SharedViewsTests(ApiFixture api)
    {
        this.api = api;
        ctx = ReviewContext.Create(api);
        // MudBlazor popover-based components, such as the autocomplete in the user filter test,
        // need a popover provider rendered in the same context.
        ctx.Render<MudPopoverProvider>();
    }

    /// <summary>
    /// xUnit builds a new instance for each test, so each test gets a fresh bUnit context and its
    /// own record of JS interop calls.
    /// </summary>
    public ValueTask DisposeAsync() => ctx.DisposeAsync();

    [Fact]
    public async Task ProjectAreaFields_AreListedAndAFieldShowsItsAreasMapAndDownloads()
    {
        // The PIN borrows the project area of the fetched record. The project is read with its
        // owner id because the projects API tests show a lookup without one answers Fail.
        var pdrp = (await api.Send(new GetPdrpByIdRequestCommand { PdrpId = "pdrp-3" })).Data.Pdrp;
        var pin = new ProjectInterestNote { Id = "pin-3", ProjectId = "project-3", ProjectArea = pdrp.ProjectArea };
        var project = (await api.Send(new GetProjectRequestCommand { ProjectId = "project-3", ProjectOwnerId = "po-1" })).Data.Project;
        var downloads = new List<string>();
        // Both download callbacks only append a line to downloads, so the test can check what the
        // view asked for without any transfer taking place.
        var list = ctx.Render<ProjectAreaFieldListDrawer>(p => p.Add(x => x.Open, true)
            .Add(x => x.DownloadFile, (path, name, type, title) => { downloads.Add($"{title} - {name}: {path}"); return Task.CompletedTask; })
            .Add(x => x.DownloadBoundaries, field => { downloads.Add("boundaries of " + field.Name); return Task.CompletedTask; }));
        // Prepare runs through InvokeAsync so it executes on the renderer's dispatcher; its third
        // argument is the base path that the view later extends with the field id.
        await list.InvokeAsync(() => list.Instance.Prepare(pin, project, "/projects/project-3"));
        Assert.Contains("Creek pasture", list.Markup);
        Assert.Contains("Ridge paddock", list.Markup);

        // Clicking the first View button opens the view for the first listed field, which the URL
        // check below identifies as project-3-field-1.
        await list.FindAll("button").First(b => b.TextContent.Trim() == "View").ClickAsync(new MouseEventArgs());
        var view = list.FindComponent<ProjectAreaFieldView>();
        // 32 ha of boundaries less 2 ha excluded.
        Assert.Equal(("30 hectares", "32 hectares", "2 hectares"), (view.Instance.GetReportedArea(), view.Instance.GetComputedArea(), view.Instance.GetExcludedArea()));
        // The map polygons are filled in after rendering, so the assertion is retried until the
        // single excluded polygon is present.
        view.WaitForAssertion(() => Assert.Single(ReviewContext.Get<List<Polygon>>(view.Instance, "excludedPartPolygons")));
        // The field has exactly one boundary part, and its path holds five points.
        Assert.Equal(5, Assert.Single(ReviewContext.Get<List<Polygon>>(view.Instance, "partPolygons")).Path.Count);
        // history.replaceState takes state, title and URL, so argument 2 is the new address. It is
        // the base path given to Prepare, followed by /field/ and the field id.
        Assert.Contains(ctx.JSInterop.Invocations, i => i.Identifier == "history.replaceState" && (string)i.Arguments[2] == "/projects/project-3/field/project-3-field-1");

        await view.Button("Download Boundaries").ClickAsync(new MouseEventArgs());
        // The boundaries callback receives the field itself, and exactly one download was
        // requested in the whole flow.
        Assert.Equal("boundaries of Creek pasture", Assert.Single(downloads));
    }

    [Fact]
    public async Task Cards_ShowTheirPeopleAndMeasurement_AndExportItsKml()
    {
        var owner = new User { Id = "pm-1", Name = "Paula Manager", Email = "pm1@example.test", Phone = "+1555000008", Role = "programManager" };
        var profile = ctx.Render<UserProfileInteractable>(p => p.Add(x => x.User, owner).Add(x => x.CanViewDetails, true));
        // The details label follows the user's role: programManager reads Program Manager here,
        // and projectOwner reads Project Owner in the short card below.
        Assert.Contains("View Program Manager Details", profile.Markup);
        Assert.Contains("pm1@example.test", profile.Markup);
        // With isLoading set, the card renders a MudBlazor skeleton placeholder.
        Assert.Contains("mud-skeleton", ctx.Render<UserProfileInteractable>(p => p.Add(x => x.User, owner).Add(x => x.isLoading, true)).Markup);
        // The short profile takes its role as a separate parameter, not from the user object.
        var shortProfile = ctx.Render<UserShortProfileInteractable>(p => p.Add(x => x.User, new UserShort { Id = "po-1", Name = "Owen Owner", Phone = "+1555000010" })
            .Add(x => x.Role, "projectOwner").Add(x => x.CanViewDetails, true));
        Assert.Contains("View Project Owner Details", shortProfile.Markup);
        Assert.Contains("+1555000010", shortProfile.Markup);
        var office = ctx.Render<ContractorOfficeInteractable>(p => p.Add(x => x.ContractorOffice, new ContractorOffice
            { Name = "Green Survey Ltd", Email = "office1@example.test", Address = new Address { Line1 = "12 Harbour Road", City = "Dublin" } }));
        Assert.Contains("Green Survey Ltd", office.Markup);
        // The office address is shown as its first line and city joined by a comma and space.
        Assert.Contains("12 Harbour Road, Dublin", office.Markup);

        // Assert.Single both checks that only one measurement came back for the one id and unwraps
        // it.
        var measurement = Assert.Single((await api.Send(new GetMeasurementsByIdsRequestCommand { MeasurementId = ["measurement-3"] })).Data.Measurements);
        var withOperator = ctx.Render<MeasurementAndOwnerAndOperator>(p => p.Add(x => x.Measurement, measurement));
        Assert.Contains("Otto Operator", withOperator.Markup);
        // The operator card joins the address parts with comma and space in the order line, city,
        // region, postal code, country.
        Assert.Contains("88 Prairie Ave, Ames, Iowa, 50010, United States", withOperator.Markup);
        var card = ctx.Render<MeasurementAndOwner>(p => p.Add(x => x.Measurement, measurement).Add(x => x.CanExportKml, true));
        Assert.Contains("Owen Owner", card.Markup);
        await card.Button("Export KML").ClickAsync(new MouseEventArgs());
        // The export goes through a JS interop call whose first argument is the file name, built
        // from the measurement id plus .kml.
        Assert.Contains(ctx.JSInterop.Invocations, i => i.Identifier == "_blazorDowloadFileBase64String" && (string)i.Arguments[0] == "measurement-3.kml");
    }

    [Fact]
    public async Task UserSelectFilter_SearchesTheListAndSelectsTheMatch()
    {
        var users = new List<DropdownOptionViewModel> { new() { Text = "Aude Auditor" }, new() { Text = "Arne Audit" } };
        DropdownOptionViewModel selected = null;
        var filter = ctx.Render<UserSelectFilter>(p => p.Add(x => x.UserList, users).Add(x => x.IsFilterSelected, true).Add(x => x.OnUserSelect, u => selected = u));
        // The autocomplete's SearchFunc is called directly, so no typing or dropdown interaction
        // is needed.
        var search = filter.FindComponent<MudAutocomplete<string>>().Instance.SearchFunc;
        // An empty query returns an All entry ahead of every user, in list order.
        Assert.Equal(new[] { "All", "Aude Auditor", "Arne Audit" }, await search("", CancellationToken.None));
        // Matching ignores case, since arne finds Arne Audit. A query with a single match also
        // reports that user through OnUserSelect, as the next check shows.
        Assert.Equal(new[] { "Arne Audit" }, await search("arne", CancellationToken.None));
        Assert.Equal("Arne Audit", selected.Text);
        // Searching All selects the All entry.
        await search("All", CancellationToken.None);
        // The list entry selected earlier keeps its own text, so selecting All does not overwrite
        // the previous choice.
        Assert.Equal(("All", "Arne Audit"), (selected.Text, users[1].Text));
    }

    [Fact]
    public async Task Widgets_RenderTheirState()
    {
        // The TaskCompletionSource keeps the click handler pending, so the loading state can be
        // observed before the handler finishes.
        var release = new TaskCompletionSource();
        var button = ctx.Render<LoadingButton>(p => p.Add(x => x.Text, "Save").Add(x => x.LoadingText, "Saving...").Add(x => x.OnClickFunc, () => release.Task));
        // The click task is not awaited yet; while the handler waits, the button shows its loading
        // text.
        var click = button.Find("button").ClickAsync(new MouseEventArgs());
        Assert.Contains("Saving...", button.Markup);
        // Completing the source lets the handler return; awaiting the click then shows the normal
        // text back and the loading text gone.
        release.SetResult();
        await click;
        Assert.Contains("Save", button.Markup);
        Assert.DoesNotContain("Saving...", button.Markup);

        // A value of 3 against a total of 10; the test checks only that the click completes and
        // the label stays.
        var progress = ctx.Render<ProgressButton>(p => p.Add(x => x.Text, "Download all").Add(x => x.Value, 3).Add(x => x.Total, 10).Add(x => x.OnClick, () => Task.CompletedTask));
        await progress.Find("button").ClickAsync(new MouseEventArgs());
        Assert.Contains("Download all", progress.Markup);

        // The dialog renders inside the provider rather than in its own markup, so the provider's
        // markup is polled until the linear progress bar appears.
        var dialogs = ctx.Render<MudDialogProvider>();
        ctx.Render<LoadingDialog>(p => p.Add(x => x.DialogVisible, true));
        dialogs.WaitForAssertion(() => Assert.Contains("mud-progress-linear", dialogs.Markup));
        Assert.Contains("mud-progress-circular", ctx.Render<LoadingOverlay>().Markup);
        Assert.Contains("Can't locate this item.", ctx.Render<NotFoundComponent>().Markup);
        Assert.Contains("Nothing to review", ctx.Render<NothingHere>(p => p.Add(x => x.Text, "Nothing to review")).Markup);
        Assert.Contains("Active", ctx.Render<ActiveStatusCellText>(p => p.Add(x => x.IsChecked, true)).Markup);
        Assert.Contains("Deactivated", ctx.Render<ActiveStatusCellText>(p => p.Add(x => x.IsChecked, false)).Markup);
        // Only checks that the checked and unchecked states render differently.
        Assert.NotEqual(ctx.Render<ActiveStatusCell>(p => p.Add(x => x.IsChecked, true)).Markup, ctx.Render<ActiveStatusCell>(p => p.Add(x => x.IsChecked, false)).Markup);
        Assert.Contains(">PM<", ctx.Render<PMBadgeComponent>().Markup);
        var (back, close) = (0, 0);
        var header = ctx.Render<BackDrawerComponent>(p => p.Add(x => x.Title, "Claim CLM-0003").Add(x => x.OnBack, () => back++).Add(x => x.OnClose, () => close++));
        Assert.Contains("Claim CLM-0003", header.Markup);
        // The pointer div invokes OnBack and the button invokes OnClose, each exactly once, as the
        // counts show.
        await header.Find("div.c-pointer").ClickAsync(new MouseEventArgs());
        await header.Find("button").ClickAsync(new MouseEventArgs());
        Assert.Equal((1, 1), (back, close));
        // The SDG code becomes part of an image path.
        Assert.Contains("/images/sdg/13", ctx.Render<SDGTooltip>(p => p.Add(x => x.Sdg, new SdgChoice { Code = "13" })).Markup);
        // The value is given in UTC, and the output is checked for the date followed by T, the ISO
        // 8601 date and time separator.
        Assert.Contains("2024-06-01T", ctx.Render<ToLocal>(p => p.Add(x => x.DateTime, new DateTime(2024, 6, 1, 8, 0, 0, DateTimeKind.Utc))).Markup);
        var error = ctx.Render<ErrorComponent>(p => p.Add(x => x.Title, "Payment failed").Add(x => x.AdditionalText, "The card was declined."));
        Assert.Contains("Payment failed", error.Markup);
        Assert.Contains("The card was declined.", error.Markup);
    }
}
