/*
 * Renders the auditor's credit-claim review components in bunit against the stub server and checks
 * both the markup and what the server stores afterwards. Each test instance builds its own context
 * through ReviewContext.Create, which cascades the static auditor so components know the sender.
 * Each context also renders one popover provider that hosts every confirm box and classification
 * menu clicked later. Form models are private fields reached by reflection; tests set them
 * directly and then press the component's buttons. Claims built by Claim exist only in memory,
 * while claim-3, claim-4, pdrp-3 and mins-1 are read without being created, so those tests depend
 * on the store's seed.
 */
using System.Reflection;
using AngleSharp.Dom;
using Bunit;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.DependencyInjection;
using MudBlazor;
using MudBlazor.Services;
using Xunit;
using Zaldetor.Model.CreditClaims;
using Zaldetor.Model.CreditClaims.Communication;
using Zaldetor.Model.Models.Projects.PDRP;
using Zaldetor.Model.MinsUnit;
using Zaldetor.Model.Users;
using Zaldetor.Web.UI.Commons.Client.Commands;
using Zaldetor.Web.UI.Commons.Client.Extensions;
using Zaldetor.Web.UI.Commons.Client.Models.Communication;
using Zaldetor.Web.UI.Commons.Client.Shared.CreditClaims;
using Zaldetor.Web.UI.Commons.Client.Shared.CreditClaims.Calibration;
using Zaldetor.Web.UI.Commons.Client.Shared.CreditClaims.CIS;
using Zaldetor.Web.UI.Commons.Client.Shared.CreditClaims.Communication;
using Zaldetor.Web.UI.Commons.Client.Shared.CreditClaims.Model;
using Zaldetor.Web.UI.Shared.Model;

namespace Zaldetor.Web.UI.Commons.Client.Tests;

/// <summary>
/// The credit-claim review views against the stub server: communication threads and drafts, the validation report,
/// CIS review, calibration history and certificates, VCRU verification.
/// </summary>
[Collection("api")]
public class CreditClaimReviewTests : IAsyncDisposable
{
    private readonly ApiFixture api;
    private readonly BunitContext ctx;
    /// <summary>
    /// There is one provider per context, and the confirm dialogs and menus of any component
    /// rendered in ctx open inside it.
    /// </summary>
    private readonly IRenderedComponent<MudPopoverProvider> popovers;

    /// <summary>
    /// Cascaded to every rendered component; its Id is what the server records as the sender and as
    /// the validator.
    /// </summary>
    public static readonly Zaldetor.Model.Users.Auditor Auditor = new() { Id = "auditor-1", Name = "Aude Auditor", Email = "auditor1@example.test", Phone = "+1555000002", Role = "auditor" };

    public CreditClaimReviewTests(ApiFixture api)
    {
        this.api = api;
        ctx = ReviewContext.Create(api);
        popovers = ctx.Render<MudPopoverProvider>();
    }

    public ValueTask DisposeAsync() => ctx.DisposeAsync();

    /// <summary>
    /// Builds an unsaved claim whose project has a program manager with Id pm-1, who becomes the
    /// recipient of auditor messages.
    /// </summary>
    private static CreditClaim Claim(string id) => new()
    {
        Id = id, ReadableId = id.ToUpper(), ProjectId = "project-3", ProjectPeriodId = "period-3",
        Project = { Id = "project-3", Title = "Prairie Wind Regenerative Grazing", ProgramManager = { Id = "pm-1", Name = "Paula Manager" } }
    };

    /// <summary>
    /// Drafts and sent communications are listed separately, and IsDraft chooses which list is
    /// returned.
    /// </summary>
    private async Task<List<AuditorCommunication>> Stored(string claimId, bool drafts = false) =>
        (await api.Send(new GetCommunicationsRequestCommand { ClaimId = claimId, Page = 1, PageSize = 50, IsDraft = drafts })).Data.Communications;

    [Fact]
    public async Task Communication_IsStartedRepliedElevatedToQueryAndClosed()
    {
        var claim = Claim("claim-t31");
        var edit = ctx.Render<CommunicationEdit>(p => p.Add(x => x.Auditor, Auditor).Add(x => x.Open, true));
        // Prepare runs on the renderer's dispatcher through InvokeAsync, so the renders it
        // triggers do not fail with a dispatcher error.
        await edit.InvokeAsync(() => edit.Instance.Prepare(claim, "Claim"));
        // The component keeps its form model in a private field. Filling that field directly skips
        // the inputs, and SEND then submits it.
        var form = ReviewContext.Get<CommunicationFormModel>(edit.Instance, "communicationFormModel");
        form.Type = "communication";
        form.Message = "Please share the soil sample map.";
        await edit.Button("SEND").ClickAsync(new MouseEventArgs());

        var started = Assert.Single(await Stored(claim.Id));
        // A new communication starts open and waiting on the program manager, not on the auditor.
        Assert.Equal(("communication", "open", true, false), (started.Type, started.Status, started.WaitingForProgramManager, started.WaitingForAuditor));
        Assert.Equal(("Please share the soil sample map.", "auditor-1", "pm-1"), (started.Messages[0].Text, started.Messages[0].FromId, started.Messages[0].ToId));

        AuditorCommunication elevated = null;
        // OpenQuery hands back the communication when it is elevated; the test captures it here to
        // compare ids.
        var view = ctx.Render<CommunicationView>(p => p.Add(x => x.Open, true).Add(x => x.OpenQuery, c => elevated = c));
        await view.InvokeAsync(() => view.Instance.Prepare(started, claim, "Claim"));
        Assert.Contains("Please share the soil sample map.", view.Markup);
        ReviewContext.Get<CommunicationFormModel>(view.Instance, "formModel").Message = "The 2023 map as well, please.";
        await view.Button("SEND").ClickAsync(new MouseEventArgs());
        // The reply is appended to the same communication, so there is still one record, now
        // holding two messages.
        Assert.Equal(2, Assert.Single(await Stored(claim.Id)).Messages.Count);

        await view.Button("ELEVATE TO QUERY").ClickAsync(new MouseEventArgs());
        // Elevating opens a classification menu in the popover provider. Choosing CAR turns the
        // same record into a query and adds a system message at the end.
        await popovers.Button("CAR").ClickAsync(new MouseEventArgs());
        var query = Assert.Single(await Stored(claim.Id));
        Assert.Equal(("query", "CAR", "Communication elevated to Query with Classification CAR"), (query.Type, query.Classification, query.Messages[^1].Text));
        Assert.Equal(query.Id, elevated?.Id);

        var queryView = ctx.Render<QueryView>(p => p.Add(x => x.Open, true));
        await queryView.InvokeAsync(() => queryView.Instance.Prepare(query, claim, "Claim"));
        // Closing asks for confirmation; after Yes the stored status is closed and the view shows
        // the closed notice.
        await queryView.Button("CLOSE QUERY").ClickAsync(new MouseEventArgs());
        await popovers.Button("Yes").ClickAsync(new MouseEventArgs());
        Assert.Equal("closed", Assert.Single(await Stored(claim.Id)).Status);
        Assert.Contains("This query is already closed.", queryView.Markup);
    }

    [Fact]
    public async Task CommunicationClose_ThatTheServerRefuses_StaysOpen()
    {
        // This communication was never saved, so the server refuses the close. The assertions read
        // this same instance to show the view left it unchanged.
        var unsaved = new AuditorCommunication { Id = "never-stored", Type = "communication", Status = "open", WaitingForProgramManager = true, Claim = { Id = "claim-t31b" } };
        var view = ctx.Render<CommunicationView>(p => p.Add(x => x.Open, true));
        await view.InvokeAsync(() => view.Instance.Prepare(unsaved, Claim("claim-t31b"), "Claim"));
        await view.Button("CLOSE COMMUNICATION").ClickAsync(new MouseEventArgs());
        await popovers.Button("Yes").ClickAsync(new MouseEventArgs());
        Assert.Equal(("open", true), (unsaved.Status, unsaved.WaitingForProgramManager));
        Assert.DoesNotContain("already closed", view.Markup);
    }

    [Fact]
    public async Task Drafts_AreSavedSentAndLoseTheirRemovedAttachment()
    {
        var claim = Claim("claim-t31d");
        var edit = ctx.Render<CommunicationEdit>(p => p.Add(x => x.Auditor, Auditor).Add(x => x.Open, true));
        await edit.InvokeAsync(() => edit.Instance.Prepare(claim, "Claim"));
        var form = ReviewContext.Get<CommunicationFormModel>(edit.Instance, "communicationFormModel");
        (form.Type, form.Classification, form.Message) = ("query", "CR", "Where are the fuel receipts?");
        // A draft is kept out of the normal list and carries its text in AuditorDraft, with no
        // messages yet.
        await edit.Button("SAVE AS DRAFT").ClickAsync(new MouseEventArgs());
        Assert.Empty(await Stored(claim.Id));
        var draft = Assert.Single(await Stored(claim.Id, drafts: true));
        Assert.Equal(("Where are the fuel receipts?", 0), (draft.AuditorDraft.Message, draft.Messages.Count));

        var communicationDraft = ctx.Render<CommunicationDraftView>(p => p.Add(x => x.Open, true));
        await communicationDraft.InvokeAsync(() => communicationDraft.Instance.Prepare(draft, claim, "Claim"));
        ReviewContext.Get<CommunicationFormModel>(communicationDraft.Instance, "formModel").Message = "Where are the 2023 fuel receipts?";
        // Updating the draft must keep the query type chosen when it was first saved.
        await communicationDraft.Button("Update DRAFT").ClickAsync(new MouseEventArgs());
        draft = Assert.Single(await Stored(claim.Id, drafts: true));
        Assert.Equal(("Where are the 2023 fuel receipts?", "query"), (draft.AuditorDraft.Message, draft.Type));

        // Saves the attachment through the file command under this communication's draft folder,
        // then lists it on the draft and stores the draft.
        var path = "projects/project-3/project-periods/period-3/communications/" + draft.Id + "/drafts/x/receipts.pdf";
        await api.Send(new SaveWithSnapshotFileStreamDtoRequestCommand { Path = path, FileDto = new FileStreamDto { FileName = "receipts.pdf", ContentType = "application/pdf", Data = [1, 2, 3] } });
        draft.AuditorDraft.Attachements.Add(path);
        await api.Send(new EditAuditorCommunicationRequestCommand { Communication = draft });
        AuditorCommunication changed = null;
        var attachments = ctx.Render<CommunicationDraftMessage>(p => p.Add(x => x.AuditorCommunication, draft).Add(x => x.IsAuditor, true)
            .Add(x => x.CommunicationChanged, c => { changed = c; return Task.CompletedTask; }));
        Assert.Contains("receipts.pdf", attachments.Markup);
        // REMOVE must report the changed communication through the callback and also store the
        // draft without the attachment.
        await attachments.Button("REMOVE").ClickAsync(new MouseEventArgs());
        Assert.Empty(changed.AuditorDraft.Attachements);
        Assert.Empty(Assert.Single(await Stored(claim.Id, drafts: true)).AuditorDraft.Attachements);

        var draftView = ctx.Render<QueryDraftView>(p => p.Add(x => x.Open, true));
        await draftView.InvokeAsync(() => draftView.Instance.Prepare(changed, claim, "Claim"));
        // Sending the draft removes it from the draft list and stores its text as the first
        // message from auditor-1. It also clears AuditorDraft.Message.
        await draftView.Button("SEND").ClickAsync(new MouseEventArgs());
        Assert.Empty(await Stored(claim.Id, drafts: true));
        var sent = Assert.Single(await Stored(claim.Id));
        Assert.Equal(("Where are the 2023 fuel receipts?", "auditor-1", (string)null), (sent.Messages[0].Text, sent.Messages[0].FromId, sent.AuditorDraft.Message));
    }

    [Fact]
    public async Task ValidationReport_IsGeneratedCertifiedAndSubmitted()
    {
        var claim = (await api.Send(new GetCreditClaimRequstCommand { Id = "claim-3", ProjectPeriodId = "period-3" })).Data.CreditClaim;
        var pdrp = (await api.Send(new GetPdrpByIdRequestCommand { PdrpId = "pdrp-3" })).Data.Pdrp;
        var project = (await api.Send(new GetProjectRequestCommand { ProjectId = "project-3", ProjectOwnerId = "po-1" })).Data.Project;
        CreditClaim edited = null;
        var drawer = ctx.Render<ValidationReportDrawer>(p => p.Add(x => x.Open, true).Add(x => x.OnEdit, c => edited = c));
        // PrepareAsync receives the claim, its PDRP and its project exactly as the server returned
        // them.
        await drawer.InvokeAsync(() => drawer.Instance.PrepareAsync(claim, pdrp, project, new(), "Claim"));
        // 2 fields, 50 ha of boundaries less 2 ha excluded; a 1250.4 t net abatement gives 416 t a year.
        Assert.Contains("including 2 fields with total area 48 )", drawer.Markup);
        Assert.Contains("annual emission reductions of 416 tCO2e", drawer.Markup);
        Assert.Contains("to a reasonable level of assurance", drawer.Markup);

        var model = ReviewContext.Get<AuditorReportFormModel>(drawer.Instance, "auditorReportFormModel");
        model.TechnicalReviewer = "Tess Reviewer";
        // Generating needs the technical reviewer set above. It downloads ValidationReport.pdf
        // through JS interop and lists the report as V1.
        await drawer.Button("GENERATE VALIDATION REPORT").ClickAsync(new MouseEventArgs());
        Assert.Contains(ctx.JSInterop.Invocations, i => i.Identifier == "_blazorDowloadFileByteArrayPartitioned" && (string)i.Arguments[0] == "ValidationReport.pdf");
        Assert.Contains("Download validation report (V1)", drawer.Markup);

        // The model is read again after generation, so the certificate file goes onto the instance
        // the drawer now holds.
        model = ReviewContext.Get<AuditorReportFormModel>(drawer.Instance, "auditorReportFormModel");
        model.ValidationCertificateFile = new BrowserFile("certificate.pdf", [37, 80, 68, 70]);
        // Renders again so the markup reflects a file set directly on the model, which no input
        // event announced.
        drawer.Render();
        await drawer.Button("Upload Validation Certificate").ClickAsync(new MouseEventArgs());
        var stored = (await api.Send(new GetCreditClaimRequstCommand { Id = "claim-3", ProjectPeriodId = "period-3" })).Data.CreditClaim.AuditorReport;
        // Upload stores the certificate under the PDRP's folder and saves the report with the
        // technical reviewer kept.
        Assert.Equal(("Tess Reviewer", "projects/project-3/project-periods/period-3/pdrp/pdrp-3/validation-certificate.pdf"), (stored.TechnicalReviewer, stored.ValidationCertificateFilePath));

        model.ValidationReportFile = new BrowserFile("report.pdf", [37, 80, 68, 70]);
        // Submit passes the claim, carrying the report path, to OnEdit and closes the drawer.
        await drawer.Button("Submit").ClickAsync(new MouseEventArgs());
        Assert.Equal("credit-claims/claim-3/validation-report.pdf", edited?.AuditorReport.ValidationReportFilePath);
        Assert.False(drawer.Instance.Open);
    }

    [Fact]
    public void AuditorReport_NeedsItsTextsBeforeGeneratingAndBothFilesBeforeSubmitting()
    {
        // Every text except the technical reviewer is filled, so the generate validator must
        // report that one error only.
        var report = new AuditorReportFormModel(new AuditorReport { AssuranceLevel = "limited", Findings = "f", Opinion = "o", ValidationStatement = "s" });
        var generate = new AuditorReportFormModel.AuditorReportFluentValidator();
        Assert.Equal(new[] { "Technical reviewer is required." }, generate.Validate(report).Errors.Select(e => e.ErrorMessage));
        report.TechnicalReviewer = "Tess";
        Assert.True(generate.Validate(report).IsValid);

        // The submit validator checks the two file paths; with the report path set, only the
        // certificate is reported missing.
        var submit = new AuditorReportFormModel.AuditorReporSubmittFluentValidator();
        report.ValidationReportFilePath = "r.pdf";
        Assert.Equal(new[] { "Validation certificate is required." }, submit.Validate(report).Errors.Select(e => e.ErrorMessage));
        report.ValidationCertificateFilePath = "c.pdf";
        Assert.True(submit.Validate(report).IsValid);
        // ToDbEntity must carry the assurance level and both paths over to the stored entity.
        Assert.Equal(("limited", "r.pdf", "c.pdf"), (report.ToDbEntity().AssuranceLevel, report.ToDbEntity().ValidationReportFilePath, report.ToDbEntity().ValidationCertificateFilePath));
    }

    [Fact]
    public async Task Cis_IsValidatedByTheAuditor_AndCalibrationHistoryAndCertificatesShowTheUnitsRecords()
    {
        // pdrp-3 is expected to hold exactly one score.
        var cis = Assert.Single((await api.Send(new GetCarbonIntensityScoresRequestCommand { PdrpId = "pdrp-3" })).Data.CarbonIntensityScores);
        var drawer = ctx.Render<CISViewDrawer>(p => p.Add(x => x.Open, true));
        await drawer.InvokeAsync(() => drawer.Instance.Prepare(cis));
        await drawer.Button("Download CIS Certificate").ClickAsync(new MouseEventArgs());
        Assert.Contains(ctx.JSInterop.Invocations, i => i.Identifier == "_blazorDowloadFileByteArrayPartitioned" && (string)i.Arguments[0] == "CIS_Certificate_Canola.pdf");
        // Validation is confirmed in a popover. Afterwards the stored score names the cascaded
        // auditor as validator, and the button is no longer shown.
        await drawer.Button("Validate").ClickAsync(new MouseEventArgs());
        await popovers.Button("Yes").ClickAsync(new MouseEventArgs());
        var validated = Assert.Single((await api.Send(new GetCarbonIntensityScoresRequestCommand { PdrpId = "pdrp-3" })).Data.CarbonIntensityScores);
        Assert.Equal((true, "auditor-1"), (validated.Validated, validated.Validator));
        // This matches an element whose whole text is Validate, so words such as Validated do not
        // count.
        Assert.DoesNotContain(">Validate<", drawer.Markup);

        var unit = (await api.Send(new GetMinsUnitRequetCommand { MinsUnitId = "mins-1" })).Data.MinsUnit;
        var history = ctx.Render<CalibrationHistoryView>(p => p.Add(x => x.Open, true));
        // The history view builds its lists from the unit's records. The expected strings cover
        // the unit's name, its components with their status, and its calibration entries, three of
        // which offer a report download.
        await history.InvokeAsync(() => history.Instance.PrepareAsync(unit));
        foreach (var shown in new[] { "MINS Cart 7", "Detector - Gamma detector A - Active", "Area Calculation - Carbon - Active", "Formula - Carbon - Deactivated", "Annual service", "Formula reviewed", "Antenna replaced" })
            Assert.Contains(shown, history.Markup);
        Assert.Equal(3, history.FindAll("button").Count(b => b.TextContent.Contains("DOWNLOAD REPORT")));

        var certificates = ctx.Render<MINSCertificates>(p => p.Add(x => x.Open, true));
        // Besides the certificate list, the view receives a title string and the unit's id, serial
        // number and name.
        await certificates.InvokeAsync(() => certificates.Instance.PrepareAsync(unit.CalibrationCertificate, "Project / MINS Certificates", unit.Id, unit.SerialNumber, unit.Name));
        foreach (var shown in new[] { "MC-0007", "2024 annual calibration - Active", "2023 annual calibration - Deactivated", "Calibrated against reference plot" })
            Assert.Contains(shown, certificates.Markup);
    }

    [Fact]
    public async Task VcruClaim_ShowsItsPeriodsMeasurementsAndIsVerified()
    {
        var drawer = ctx.Render<VCRUEditDrawer>(p => p.Add(x => x.Open, true));
        // The drawer loads the claim itself from the claim id and period id, and shows the claim's
        // readable id and text from the stored records.
        await drawer.InvokeAsync(() => drawer.Instance.PrepareAsync("claim-4", "period-3"));
        Assert.Contains("CLM-0004", drawer.Markup);
        Assert.Contains("Otto Operator", drawer.Markup);
        await drawer.Button("VERIFY CLAIM").ClickAsync(new MouseEventArgs());
        await popovers.Button("Yes").ClickAsync(new MouseEventArgs());
        // Verifying asks for confirmation; afterwards the stored claim's status is Verified.
        Assert.Equal("Verified", (await api.Send(new GetCreditClaimRequstCommand { Id = "claim-4", ProjectPeriodId = "period-3" })).Data.CreditClaim.Status);
    }

    /// <summary>
    /// An in-memory file for upload tests. OpenReadStream ignores maxAllowedSize and returns the
    /// whole content each time, and the content type is fixed to PDF.
    /// </summary>
    public class BrowserFile(string name, byte[] content) : IBrowserFile
    {
        public string Name => name;
        public DateTimeOffset LastModified => DateTimeOffset.Now;
        public long Size => content.Length;
        public string ContentType => "application/pdf";
        public Stream OpenReadStream(long maxAllowedSize = 512000, CancellationToken cancellationToken = default) => new MemoryStream(content);
    }
}

/// <summary>A bunit context with MudBlazor, the library's services against the stub server and a signed-in auditor.</summary>
public static class ReviewContext
{
    public static BunitContext Create(ApiFixture api)
    {
        // Creates a fresh context on each call, so tests share no rendered components and no
        // recorded JS calls.
        var ctx = new BunitContext();
        ctx.Services.AddMudServices();
        ctx.Services.AddServices(api.Configuration);
        // Cascades the same static auditor to every component rendered in the context.
        ctx.Services.AddCascadingValue(_ => CreditClaimReviewTests.Auditor);
        ctx.JSInterop.Mode = JSRuntimeMode.Loose;
        return ctx;
    }

    /// <summary>The (first) button whose text is the given one.</summary>
    public static IElement Button<T>(this IRenderedComponent<T> cut, string text) where T : IComponent =>
        cut.FindAll("button").First(b => b.TextContent.Trim() == text);

    /// <summary>A private field or property of the component (or of its base classes).</summary>
    public static T Get<T>(object component, string name)
    {
        // Walks up the type hierarchy because DeclaredOnly lookups see only members declared on
        // each type, and a lookup on a derived type does not return its base class's private
        // members.
        for (var type = component.GetType(); type != null; type = type.BaseType)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly;
            // Within each type a field is tried before a property; the cast throws when the member
            // holds a value of another type.
            if (type.GetField(name, flags) is { } field) return (T)field.GetValue(component);
            if (type.GetProperty(name, flags) is { } property) return (T)property.GetValue(component);
        }
        // Reached only when no type in the chain declares a field or property with that name.
        throw new MissingMemberException(component.GetType().Name, name);
    }
}
