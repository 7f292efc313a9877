/*
 * Saves PDRP, PIN and PIAF forms to the server through the client's request commands, then loads
 * them back the same way to check what was stored. It also drives the forgot-password page and the
 * proponent form's auditor picker in bUnit contexts of their own. The shared ApiFixture supplies
 * the server, its configuration and direct access to its store. Tests in the "api" collection
 * share that server's data, so the PDRP test saves a known value before the change it checks.
 */
using AngleSharp.Dom;
using Bunit;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.DependencyInjection;
using MudBlazor;
using MudBlazor.Services;
using Newtonsoft.Json.Linq;
using Xunit;
using Zaldetor.Model.Projects.PDRP;
using Zaldetor.Web.UI.Commons.Client.Commands;
using Zaldetor.Web.UI.Commons.Client.Extensions;
using Zaldetor.Web.UI.Commons.Client.Forms.Projects.PDRP.Model;
using Zaldetor.Web.UI.Commons.Client.Forms.Projects.PIAF.Model;
using Zaldetor.Web.UI.Commons.Client.Forms.Projects.PIN;
using Zaldetor.Web.UI.Commons.Client.Forms.Projects.PIN.Model;
using Zaldetor.Web.UI.Commons.Client.Login;
using Zaldetor.Web.UI.Shared.Model;
using ProjectDescriptionFormModel = Zaldetor.Web.UI.Commons.Client.Forms.Projects.PIN.Model.ProjectDescriptionFormModel;

namespace Zaldetor.Web.UI.Commons.Client.Tests;

/// <summary>Saving PDRP, PIN and PIAF forms to the stub server, and the password-reset flow against it.</summary>
[Collection("api")]
public class ProjectFormsApiTests
{
    private readonly ApiFixture api;

    public ProjectFormsApiTests(ApiFixture api) => this.api = api;

    [Fact]
    public async Task PdrpForm_EditIsSavedAndItsChangeHistoryRecorded()
    {
        // Loaded from the server each time, so later comparisons use what was actually stored.
        async Task<ProjectDesignReviewPlan> Load() => (await api.Send(new GetPdrpByIdRequestCommand { PdrpId = "pdrp-2" })).Data.Pdrp;
        // Builds the form from the stored section, changes the first question's answer and saves
        // the section under its own property name; on failure the error code becomes the assertion
        // message.
        async Task<ProjectRelationWithRegenerativeAgFormModel> Save(ProjectDesignReviewPlan stored, string response)
        {
            var form = new ProjectRelationWithRegenerativeAgFormModel(stored.RelationWithRegenerativeAg);
            form.Questions[0].Response = response;
            var save = await api.Send(new EditPdrpRequestCommand { Id = stored.Id, Section = nameof(stored.RelationWithRegenerativeAg), Data = new(nameof(stored.RelationWithRegenerativeAg), form.ToDbEntity()) });
            Assert.True(save.Data.IsSuccess, save.Data.ErrorCode);
            return form;
        }

        // The first save fixes the old value, so the recorded change does not depend on what the
        // shared store held before.
        await Save(await Load(), "Cover crops on some fields.");
        var stored = await Load();
        var edited = await Save(stored, "Cover crops on every field.");
        // Compares the edited form with the section loaded before the second save; each parameter
        // path starts with the given prefix.
        var changes = ProjectRelationWithRegenerativeAgFormModel.GetChangerHistory("relationWithRegenerativeAg", edited, stored.RelationWithRegenerativeAg);
        var record = await api.Send(new CreatePDRPChangeHistoryRequestCommand { ChangeHistory = new PDRPChangeRecord { PdrpId = stored.Id, ChangedProperties = changes } });
        Assert.True(record.IsSuccess, record.ErrorCode);

        Assert.Equal("Cover crops on every field.", new ProjectRelationWithRegenerativeAgFormModel((await Load()).RelationWithRegenerativeAg).Questions[0].Response);
        // Reads the server's store directly and takes the last change record for this plan, since
        // the store may already hold others for it.
        var recorded = api.Server.Services.GetRequiredService<Stubs.Server.Store>().Where("pdrpChanges", c => (string)c["PdrpId"] == "pdrp-2").Last();
        var entry = Assert.Single((JArray)recorded["ChangedProperties"]);
        // Only the first question changed, so there is exactly one entry, whose path indexes the
        // question list.
        Assert.Equal(("relationWithRegenerativeAg.Questions[0].Response", "Cover crops on some fields.", "Cover crops on every field.", "edited"),
            ((string)entry["ParameterName"], (string)entry["OldValue"], (string)entry["NewValue"], (string)entry["Action"]));
    }

    [Fact]
    public async Task PinForm_EditIsSavedAndShownOnReload()
    {
        var pin = (await api.Send(new GetPINForProjectRequestCommand { ProjectId = "project-2" })).Data.ProjectInterestNote;
        var form = new ProjectDescriptionFormModel(pin.ProjectDescription) { Purpose = "Build soil carbon on the north field" };

        // Only the description section is sent.
        var save = await api.Send(new EditPinRequestCommand { Id = pin.Id, Section = nameof(pin.ProjectDescription), Data = new(nameof(pin.ProjectDescription), form.ToDbEntity()) });
        Assert.True(save.Data.IsSuccess, save.Data.ErrorCode);

        var reloaded = (await api.Send(new GetPINForProjectRequestCommand { ProjectId = "project-2" })).Data.ProjectInterestNote;
        Assert.Equal("Build soil carbon on the north field", new ProjectDescriptionFormModel(reloaded.ProjectDescription).Purpose);
        // The area section, not part of the edit, keeps its seeded field name.
        Assert.Equal("North field", reloaded.ProjectArea.Fields[0].Name);
    }

    [Fact]
    public async Task PiafForms_AreCreatedAsAnApplicationWithItsAreaFile()
    {
        var application = new ProjectOwnerInterestFormModel
        {
            ProjectOwner = { Name = "Ana Field", CountryCode = "Canada +1", Phone = "3065550100", Email = "ana@farm.ca", City = "Regina", Country = "Canada" },
            ProjectDescription = { Description = "Grain farm", Commodities = "Wheat", Purpose = "Soil carbon" },
            ProjectArea = { Name = "North Farm", DisplayUnit = "hectare", Fields = { new() { Id = "f1", FieldName = "East field", ReportedArea = 40 } } },
            ProjectLocation = { AddressLine1 = "12 Range Road", City = "Regina", Country = "Canada" }
        };

        // Its content matters only in that the same bytes must come back.
        var boundaries = new byte[] { 80, 75, 5, 6 };
        // The area file travels beside the application; the reply's Message carries the new
        // application id, which is used to load it.
        var created = (await api.Send(new CreatePIAFRequestCommand { ProjectInterestApp = application.ToDbEntity(), ProjectAreaFile = new CreditClaimReviewTests.BrowserFile("boundaries.zip", boundaries) })).Data;
        Assert.True(created.IsSuccess, created.ErrorCode);

        var loaded = new ProjectOwnerInterestFormModel((await api.Send(new GetPIAFRequestCommand { ApplicationId = created.Message })).Data.ProjectInterestApp);
        Assert.Equal(("Canada +1", "3065550100", "East field", "Regina"),
            (loaded.ProjectOwner.CountryCode, loaded.ProjectOwner.Phone, loaded.ProjectArea.Fields[0].FieldName, loaded.ProjectLocation.City));

        // The stored application records its area file, which its area form's review mode downloads.
        await using var ctx = new BunitContext();
        ctx.Services.AddMudServices();
        // Loose mode makes JS calls from the components return defaults instead of failing the
        // render.
        ctx.JSInterop.Mode = JSRuntimeMode.Loose;
        byte[] downloaded = null;
        // In review mode the form calls back for the file; the callback here fetches it by the
        // stored boundaries path.
        var review = ctx.Render<Forms.Projects.PIAF.ProjectAreaForm>(p => p.Add(f => f.ProjectAreaFormModelInput, loaded.ProjectArea).Add(f => f.IsEditable, false)
            .Add(f => f.OnDownloadProjectBoundaries, async () => downloaded = (await api.Send(new GetInterestFileRequestCommand { Path = loaded.ProjectArea.BoundariesFilePath })).Data.Content));
        await review.FindAll("button").Single(b => b.TextContent.Contains("DOWNLOAD PROJECT AREA BOUNDARIES")).ClickAsync(new());
        // Round trip: the bytes read back equal the bytes uploaded.
        Assert.Equal(boundaries, downloaded);
    }

    /// <summary>
    /// A matching username and email reach the success page; a wrong email, or a username the page
    /// rejects, stays on the forgot-password page and shows the given message.
    /// </summary>
    [Theory]
    [InlineData("po1@corp.example", "po1@example.test", "/forgot-password-success", null)]
    [InlineData("po1@corp.example", "someone@example.test", "/forgot-password", "No matching credentials found.")]
    [InlineData("po1", "po1@example.test", "/forgot-password", "Not a valid ZALDETOR username.")]
    public async Task PasswordReset_ReachesTheSuccessPageOrTheFailureDialog(string username, string email, string endsAt, string shown)
    {
        await using var ctx = new BunitContext();
        ctx.Services.AddMudServices();
        ctx.Services.AddServices(api.Configuration);
        ctx.JSInterop.Mode = JSRuntimeMode.Loose;
        var navigation = ctx.Services.GetRequiredService<NavigationManager>();
        // Starting at the page's own address lets the failure cases assert that it is still there.
        navigation.NavigateTo("/forgot-password");
        // A failure message may appear in a dialog, so a dialog host is rendered and its markup is
        // searched together with the page's.
        var dialogs = ctx.Render<MudDialogProvider>();
        ctx.Render<MudPopoverProvider>();

        var page = ctx.Render<LoginForgotPassword>();
        Input(page, "username_input").Input(username);
        Input(page, "email_input").Input(email);
        await page.Find("[zaldetor-id=reset_password_btn]").ClickAsync(new());

        page.WaitForAssertion(() => Assert.EndsWith(endsAt, navigation.Uri));
        if (shown != null)
            page.WaitForAssertion(() => Assert.Contains(shown, dialogs.Markup + page.Markup));
    }

    /// <summary>
    /// The zaldetor-id may sit on the input itself or on a wrapper; in the second case the first
    /// input inside it is used.
    /// </summary>
    private static IElement Input(IRenderedComponent<LoginForgotPassword> page, string id)
    {
        var element = page.Find($"[zaldetor-id={id}]");
        return element.TagName == "INPUT" ? element : element.QuerySelector("input");
    }

    [Fact]
    public async Task ProponentForm_ShowingTheAuditorPicker_FillsThePartyFromThePickedAuditor()
    {
        await using var ctx = ReviewContext.Create(api);
        var popovers = ctx.Render<MudPopoverProvider>();
        DropdownOptionViewModel picked = null;
        var party = new ProjectPartyInformationFormModel();
        var form = ctx.Render<ProjectPartyProponentInformationForm>(p => p.Add(x => x.ProjectPartyInformationInput, party)
            .Add(x => x.ShowAuditor, true).Add(x => x.IsEditableAuditor, true).Add(x => x.OnAuditorSelected, (DropdownOptionViewModel o) => picked = o));

        var input = form.Find("input[zaldetor-id=auditor_name_select]");
        // Typing opens the auditor list in a popover, where the entry is picked by its full text.
        await input.InputAsync(new() { Value = "Aude" });
        await popovers.WaitForElements(".mud-popover-open .mud-list-item").First(i => i.TextContent.Trim() == "Aude Auditor - auditor1@example.test").ClickAsync(new());
        // Blur ends the edit after the pick.
        await form.InvokeAsync(() => form.Find("input[zaldetor-id=auditor_name_select]").Blur());

        form.WaitForAssertion(() => Assert.Equal("auditor-1", picked?.Key));
        // The seeded auditor's name, email and city are copied into the party model.
        Assert.Equal(("Aude Auditor", "auditor1@example.test", "Ames"), (party.Name, party.Email, party.City));
    }
}
