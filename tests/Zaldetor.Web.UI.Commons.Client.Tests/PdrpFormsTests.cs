/*
 * Checks the PDRP section forms in two ways. Most tests build a filled entity and pass it to
 * FormsContext.CheckForm, which renders the form with a model made from that entity, checks the
 * markup, validates the model and compares the JSON of the entity before and after the round trip.
 * It then clears one required field and looks for that field's message. The two change history
 * tests call GetChangerHistory directly and check the path, old and new values, and action it
 * records for edits, additions and deletions.
 */
using Bunit;
using FluentValidation;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Zaldetor.Web.UI.Commons.Client.Extensions;
using MudBlazor;
using MudBlazor.Services;
using Newtonsoft.Json;
using Xunit;
using Zaldetor.Model.Projects.PDRP;
using Zaldetor.Web.UI.Commons.Client.Forms.Projects.PDRP;
using Zaldetor.Web.UI.Commons.Client.Forms.Projects.PDRP.Model;

namespace Zaldetor.Web.UI.Commons.Client.Tests;

/// <summary>
/// Each PDRP form: the stored section shows in the rendered form, its form model validates and turns
/// back into the same entity, and emptying a required field gives that field's message.
/// </summary>
public class PdrpFormsTests : IAsyncLifetime
{
    /// <summary>
    /// xunit builds a new instance for each test, so each test gets its own rendering context,
    /// disposed in DisposeAsync.
    /// </summary>
    private readonly BunitContext ctx = FormsContext.Create();

    public Task InitializeAsync() => Task.CompletedTask;
    public Task DisposeAsync() => ctx.DisposeAsync().AsTask();

    /// <summary>
    /// Binds the extension to this test's context so each test passes only types and values.
    /// </summary>
    private void CheckForm<TForm, TModel, TEntity>(TEntity stored, Func<TEntity, TModel> toModel, Func<TModel, TEntity> toEntity,
        IValidator<TModel> validator, string parameter, string shown, Action<TModel> emptyRequired, string message) where TForm : IComponent
        => ctx.CheckForm<TForm, TModel, TEntity>(stored, toModel, toEntity, validator, parameter, shown, emptyRequired, message);

    /// <summary>
    /// Sets all seven entry properties, with only Parameters varying. The seven matters to the
    /// addition count in the change history test.
    /// </summary>
    private static LeakageEntry LeakageEntry(string parameters) => new()
    {
        Name = "Fertiliser import",
        Parameters = parameters,
        DataUnit = "kg/ha",
        DataSource = "Farm records",
        QaQcProcedures = "Annual audit",
        PurposeOfData = "Leakage estimate",
        MonitoringFrequency = "Yearly"
    };

    private static ProjectActivityMonitoringEntry ActivityEntry() => new()
    {
        ProjectActivity = "Cover cropping",
        Parameters = "Cover crop area",
        DataSource = "Field maps",
        DataUnit = "ha",
        QaQcProcedures = "Site visit",
        MonitoringFrequency = "Yearly"
    };

    /// <summary>
    /// UpdatedAt = 5 is set so the JSON comparison shows the model carries it through the round
    /// trip.
    /// </summary>
    [Fact]
    public void Leakage() => CheckForm<LeakageForm, LeakageFormModel, Leakage>(
        new Leakage { UpdatedAt = 5, Entries = { LeakageEntry("Nitrogen applied") } },
        e => new LeakageFormModel(e), m => m.ToDbEntity(), new LeakageFormModel.LeakageFluentValidator(),
        nameof(LeakageForm.LeakageInput), "Nitrogen applied", m => m.Entries[0].Name = "", "Name is required.");

    [Fact]
    public void ActivityMonitoring() => CheckForm<ProjectActivityMonitoringForm, ProjectActivityMonitoringFormModel, ProjectActivityMonitoring>(
        new ProjectActivityMonitoring { UpdatedAt = 5, Entries = { ActivityEntry() } },
        e => new ProjectActivityMonitoringFormModel(e), m => m.ToDbEntity(), new ProjectActivityMonitoringFormModel.ProjectActivityMonitoringFluentValidator(),
        nameof(ProjectActivityMonitoringForm.ProjectActivityMonitoringInput), "Cover crop area",
        m => m.Entries[0].ProjectActivity = "", "Project activity is required.");

    [Fact]
    public void BarrierAssessment()
    {
        var filled = new ProjectBarrierAssessmentFormModel();
        // Every default question is filled: the baseline scenario gets its own default text and
        // the alternative a shared sentence, which the markup check then looks for.
        filled.Questions.ForEach(q => { q.BaselineScenario = q.BaselineScenarioDefault; q.AlternativeScenario = "Price premiums are rare."; });
        CheckForm<ProjectBarrierAssessmentForm, ProjectBarrierAssessmentFormModel, ProjectBarrierAssessment>(
            filled.ToDbEntity(), e => new ProjectBarrierAssessmentFormModel(e), m => m.ToDbEntity(),
            new ProjectBarrierAssessmentFormModel.ProjectBarrierAssessmentFluentValidator(),
            nameof(ProjectBarrierAssessmentForm.ProjectBarrierAssessmentInput), "Price premiums are rare.",
            m => m.Questions[0].AlternativeScenario = "", "Alternative scenario is required.");
    }

    [Fact]
    public void BaselineGhgSsr()
    {
        // Baseline scenario 2 is chosen before the questions are gathered from all five source and
        // sink groups.
        var filled = new ProjectBaselineGhgSsrFormModel { BaselineScenario = 2 };
        var questions = new[] { filled.ControlledSources, filled.RelatedSources, filled.AffectedSources, filled.ControlledSink, filled.AffectedSink }
            .SelectMany(l => l).SelectMany(b => b.Questions).ToList();
        // Every question that is neither included nor immutable gets a justification, since the
        // test expects the filled model to validate.
        questions.Where(q => !q.Included && !q.Immutable).ToList().ForEach(q => q.Justification = "Not relevant on this farm.");
        CheckForm<ProjectBaselineGhgSsrForm, ProjectBaselineGhgSsrFormModel, ProjectBaselineGhgSsr>(
            filled.ToDbEntity(), e => new ProjectBaselineGhgSsrFormModel(e), m => m.ToDbEntity(),
            new ProjectBaselineGhgSsrFormModel.ProjectBaselineGhgSsrFluentValidator(),
            nameof(ProjectBaselineGhgSsrForm.ProjectBaselineGhgSsrInput), filled.ControlledSources[0].Title,
            m => m.ControlledSources[0].Questions[0].Description = "", "Description is required.");
    }

    [Fact]
    public void GhgSsrForMonitoring()
    {
        var filled = new ProjectGhgSsrForMonitoringFormModel { Justification = "All practices monitored." };
        // Every question is set to 1. Clearing the first to 2 must then produce its required
        // message.
        filled.Questions.ForEach(q => q.Included = 1);
        CheckForm<ProjectGhgSsrForMonitoringForm, ProjectGhgSsrForMonitoringFormModel, ProjectGhgSsrForMonitoring>(
            filled.ToDbEntity(), e => new ProjectGhgSsrForMonitoringFormModel(e), m => m.ToDbEntity(),
            new ProjectGhgSsrForMonitoringFormModel.ProjectGhgSsrForMonitoringFluentValidator(),
            nameof(ProjectGhgSsrForMonitoringForm.ProjectGhgSsrForMonitoringInput), "Crop residue management",
            m => m.Questions[0].Included = 2, "Crop planting and harvesting is required.");
    }

    [Fact]
    public void InvestmentAnalysis()
    {
        var filled = new ProjectInvestmentAnalysisFormModel();
        filled.Questions.ForEach(q => q.Response = "Lower fertiliser costs.");
        CheckForm<ProjectInvestmentAnalysisForm, ProjectInvestmentAnalysisFormModel, ProjectInvestmentAnalysis>(
            filled.ToDbEntity(), e => new ProjectInvestmentAnalysisFormModel(e), m => m.ToDbEntity(),
            new ProjectInvestmentAnalysisFormModel.ProjectInvestmentAnalysisFluentValidator(),
            nameof(ProjectInvestmentAnalysisForm.ProjectInvestmentAnalysisInput), "Lower fertiliser costs.",
            m => m.Questions[0].Response = "", "Response is required.");
    }

    [Fact]
    public void ManagingDataQuality()
    {
        // There is no required field to clear: null skips the last step of CheckForm, so only
        // display, validity and the round trip are checked.
        var filled = new ProjectManagingDataQualityFormModel { OtherDescription = "Drone imagery", RecordsPath = "pdrp/records.zip", RecordsUploadedAt = 1700000000 };
        filled.Questions[0].RecordProvided = true;
        CheckForm<ProjectManagingDataQualityForm, ProjectManagingDataQualityFormModel, ProjectManagingDataQuality>(
            filled.ToDbEntity(), e => new ProjectManagingDataQualityFormModel(e), m => m.ToDbEntity(),
            new ProjectManagingDataQualityFormModel.ProjectManagingDataQualityFluentValidator(),
            nameof(ProjectManagingDataQualityForm.ProjectManagingDataQualityInput), filled.Questions[0].Item, null, null);
    }

    [Fact]
    public void RegionRegenerativeAgProfile()
    {
        var filled = new ProjectRegionRegenerativeAgProfileFormModel();
        // Only the first farm is filled, including its region, which the test later clears.
        var farm = filled.Farms[0];
        (farm.OperationDetails, farm.Summary, farm.Region, farm.SoilType) = ("Mixed grain farm", "No-till since 2020", "Prairies", "Loam");
        farm.Questions.ForEach(q => q.Response = "Practised on all fields.");
        CheckForm<ProjectRegionRegenerativeAgProfileForm, ProjectRegionRegenerativeAgProfileFormModel, ProjectRegionRegenerativeAgProfile>(
            filled.ToDbEntity(), e => new ProjectRegionRegenerativeAgProfileFormModel(e), m => m.ToDbEntity(),
            new ProjectRegionRegenerativeAgProfileFormModel.ProjectRegionRegenerativeAgProfileFluentValidator(),
            nameof(ProjectRegionRegenerativeAgProfileForm.ProjectRegionRegenerativeAgProfileInput), "Mixed grain farm",
            m => m.Farms[0].Region = "", "Region is required.");
    }

    [Fact]
    public void RelationWithRegenerativeAg()
    {
        var filled = new ProjectRelationWithRegenerativeAgFormModel();
        filled.Questions.ForEach(q => q.Response = "Through rotations.");
        CheckForm<ProjectRelationWithRegenerativeAgForm, ProjectRelationWithRegenerativeAgFormModel, ProjectRelationWithRegenerativeAg>(
            filled.ToDbEntity(), e => new ProjectRelationWithRegenerativeAgFormModel(e), m => m.ToDbEntity(),
            new ProjectRelationWithRegenerativeAgFormModel.ProjectRelationWithRegenerativeAgFluentValidator(),
            nameof(ProjectRelationWithRegenerativeAgForm.ProjectRelationWithRegenerativeAgInput), "Through rotations.",
            m => m.Questions[0].Response = "", "Response is required.");
    }

    [Fact]
    public void RiskAssessment() => CheckForm<ProjectRiskAssessmentForm, ProjectRiskAssessmentFormModel, ProjectRiskAssessment>(
        new ProjectRiskAssessmentFormModel(new ProjectRiskAssessment()).ToDbEntity(),
        e => new ProjectRiskAssessmentFormModel(e), m => m.ToDbEntity(),
        new ProjectRiskAssessmentFormModel.ProjectRiskAssessmentFluentValidator(),
        nameof(ProjectRiskAssessmentForm.ProjectRiskAssessmentInput), new ProjectRiskAssessmentFormModel().DataQuality[0].Risk,
        m => m.DataQuality[0].RiskDescription = "", "Risk description is required.");

    [Fact]
    public void ChangeHistory_NamesTheFieldWithItsOldAndNewValue()
    {
        var stored = new Leakage { Entries = { LeakageEntry("Nitrogen applied") } };

        var edited = new LeakageFormModel(stored);
        edited.Entries[0].Parameters = "Phosphorus applied";
        // Changing one value yields exactly one record, with its path under the prefix and both
        // values.
        var edit = Assert.Single(LeakageFormModel.GetChangerHistory("leakage", edited, stored));
        Assert.Equal(("leakage.Entries[0].Parameters", "Nitrogen applied", "Phosphorus applied", "edited"), (edit.ParameterName, edit.OldValue, edit.NewValue, edit.Action));

        var added = new LeakageFormModel(stored);
        added.Entries.Add(new LeakageEntryFormModel(LeakageEntry("Lime applied")));
        var additions = LeakageFormModel.GetChangerHistory("leakage", added, stored);
        // The new entry contributes one "added" record for each of the seven properties
        // LeakageEntry sets.
        Assert.Equal(7, additions.Count);
        var addition = additions.Single(c => c.ParameterName.EndsWith(".Parameters"));
        Assert.Equal(("leakage.Entries[1].Parameters", null, "Lime applied", "added"), (addition.ParameterName, addition.OldValue, addition.NewValue, addition.Action));

        // An empty model against one stored entry gives "deleted" records whose new value is null.
        var deletion = LeakageFormModel.GetChangerHistory("leakage", new LeakageFormModel(), stored).Single(c => c.ParameterName.EndsWith(".Parameters"));
        Assert.Equal(("leakage.Entries[0].Parameters", "Nitrogen applied", null, "deleted"), (deletion.ParameterName, deletion.OldValue, deletion.NewValue, deletion.Action));
    }

    [Fact]
    public void ChangeHistory_TypedHelpersKeepOldAndNewApart()
    {
        var stored = new ProjectGhgSsrForMonitoringFormModel();
        stored.Questions.ForEach(q => q.Included = 1);
        var storedEntity = stored.ToDbEntity();
        var edited = new ProjectGhgSsrForMonitoringFormModel(storedEntity);
        edited.Questions[0].Included = 0;
        var change = Assert.Single(ProjectGhgSsrForMonitoringFormModel.GetChangerHistory("ghgSsr", edited, storedEntity));
        // Included holds an int, but the history records it as a boolean: 1 becomes "True" and 0
        // becomes "False".
        Assert.Equal(("True", "False", "edited"), (change.OldValue, change.NewValue, change.Action));

        var records = new ProjectManagingDataQualityFormModel().ToDbEntity();
        var ticked = new ProjectManagingDataQualityFormModel(records);
        ticked.Questions[^1].RecordProvided = true;
        var tick = Assert.Single(ProjectManagingDataQualityFormModel.GetChangerHistory("dataQuality", ticked, records));
        // The last of the default questions is index 9. Ticking it from false is recorded as
        // "added", not "edited".
        Assert.Equal(("dataQuality.Questions[9].RecordProvided", "False", "True", "added"), (tick.ParameterName, tick.OldValue, tick.NewValue, tick.Action));
    }
}

/// <summary>A bunit context with MudBlazor and the library's services, for rendering forms.</summary>
public static class FormsContext
{
    public static BunitContext Create()
    {
        // A bare context with MudBlazor services and a popover provider, so forms with selects can
        // render.
        var ctx = new BunitContext();
        ctx.Services.AddMudServices();
        // The library's services need an ApiBaseUrl, which this in-memory configuration supplies.
        ctx.Services.AddServices(new ConfigurationBuilder().AddInMemoryCollection(new Dictionary<string, string> { ["ApiBaseUrl"] = "http://127.0.0.1:1/" }).Build());
        ctx.JSInterop.Mode = JSRuntimeMode.Loose;
        ctx.Render<MudPopoverProvider>();
        return ctx;
    }

    /// <summary>
    /// Renders the form with the form model made from the stored entity and checks that it shows it, that
    /// the model is valid and turns back into the same entity, and that emptying a required field gives its message.
    /// </summary>
    public static void CheckForm<TForm, TModel, TEntity>(this BunitContext ctx, TEntity stored, Func<TEntity, TModel> toModel, Func<TModel, TEntity> toEntity,
        IValidator<TModel> validator, string parameter, string shown, Action<TModel> emptyRequired, string message)
        where TForm : IComponent
    {
        var model = toModel(stored);
        // The form is rendered from a RenderFragment so the parameter can be named by a string,
        // letting one helper serve every form type.
        var form = ctx.Render((RenderFragment)(b => { b.OpenComponent<TForm>(0); b.AddAttribute(1, parameter, model); b.CloseComponent(); }));
        Assert.Contains(shown, form.Markup);

        var valid = validator.Validate(model);
        Assert.True(valid.IsValid, string.Join("; ", valid.Errors));
        // Comparing serialised JSON checks every property of the round-tripped entity without
        // needing equality on the model types.
        Assert.Equal(JsonConvert.SerializeObject(stored), JsonConvert.SerializeObject(toEntity(model)));

        // A null action skips the required-field check.
        if (emptyRequired == null)
            return;
        emptyRequired(model);
        Assert.Contains(message, validator.Validate(model).Errors.Select(e => e.ErrorMessage));
    }
}
