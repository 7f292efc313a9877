/*
 * Exercises two GHG-based features. A bunit test drives the carbon intensity score form and drawer
 * against the stub server, creating a score, then downloading and removing it. A plain test feeds
 * lists of GHG records into the dairy and beef change-history helpers and checks the property
 * paths, old and new values and actions they report. The component test first seeds a PDRP through
 * MediatR commands, because the form reads the baseline and project GHG sections from the reloaded
 * plan. Each test class instance is its own bunit context, with the library's services wired to
 * the shared fixture's configuration.
 */
using Bunit;
using Microsoft.Extensions.DependencyInjection;
using MudBlazor;
using MudBlazor.Services;
using Zaldetor.Model.CFT.Dairys;
using Zaldetor.Model.CFT.Misc;
using Zaldetor.Model.Projects.PDRP;
using Zaldetor.Model.Projects.PDRP.GHG;
using Zaldetor.Web.UI.Commons.Client.Commands;
using Zaldetor.Web.UI.Commons.Client.Extensions;
using Zaldetor.Web.UI.Commons.Client.Forms.Projects.ChangeHistory;
using Zaldetor.Web.UI.Commons.Client.Forms.Projects.PDRP;
using Zaldetor.Web.UI.Commons.Client.Forms.Projects.PDRP.Model;

namespace Zaldetor.Web.UI.Commons.Client.Tests;

/// <summary>Jobs 26 and 27 (the parts that read the GHG models): the carbon intensity score form and drawer, and GHG change history.</summary>
[Collection("api")]
public class CisAndGhgChangeHistoryTests : BunitContext, IAsyncLifetime
{
    private readonly ApiFixture api;

    public CisAndGhgChangeHistoryTests(ApiFixture api)
    {
        this.api = api;
        // Loose mode makes unplanned JS calls return defaults instead of failing, while bunit
        // still records them in JSInterop.Invocations; the download count below relies on that
        // record.
        JSInterop.Mode = JSRuntimeMode.Loose;
        Services.AddMudServices();
        Services.AddServices(api.Configuration);
    }

    public Task InitializeAsync() => Task.CompletedTask;

    /// <summary>
    /// This explicit implementation connects xUnit's Task-based IAsyncLifetime to bunit's
    /// ValueTask-based DisposeAsync.
    /// </summary>
    Task IAsyncLifetime.DisposeAsync() => base.DisposeAsync().AsTask();

    /// <summary>
    /// Builds a computed dairy record whose only figures are the emissions total, given as text,
    /// and the dry milk production in tonnes.
    /// </summary>
    private static DairyGhg Dairy(string total, double milk) => new()
    {
        Id = Guid.NewGuid().ToString(), Status = "computed",
        DairyData = { milk_production = { product_dry = { Value = milk, Unit = "tonne" } } },
        DairyResult = new DairyResult { summary = { emissions_total = { total } } },
    };

    [Fact]
    public async Task CisDrawer_GeneratesTheScoreOfAProduct_ThenTheFormListsDownloadsAndRemovesIt()
    {
        var pdrp = (await api.Send(new CreatePdrpRequestCommand { Pdrp = new ProjectDesignReviewPlan { ProjectId = "project-1", ProjectPeriodId = "period-cis" } })).Data.Pdrp;
        // The expected scores below follow from these figures: 1000 is the two baseline totals
        // averaged, (90000 + 110000) / 2 = 100000, divided by 100 t of milk, and 600 is 60000 /
        // 100 t.
        var baseline = new BaselineDairyQuantification { Year1 = { Dairy("90000", 100) }, Year2 = { Dairy("110000", 100) } };
        var project = new ProjectDairyQuantification { Ghg = { Dairy("60000", 100) } };
        await api.Send(new EditPdrpRequestCommand { Id = pdrp.Id, Section = "baselineGhgQuantification/dairy", Data = new("BaselineDairyQuantification", baseline) });
        await api.Send(new EditPdrpRequestCommand { Id = pdrp.Id, Section = "projectGhgQuantification/dairy", Data = new("ProjectDairyQuantification", project) });
        // Reloads the plan so the form receives it with both saved GHG sections, not the copy
        // returned at creation.
        pdrp = (await api.Send(new GetPdrpByIdRequestCommand { PdrpId = pdrp.Id })).Data.Pdrp;
        // MudBlazor renders popovers, such as select lists and the confirm box, into this
        // provider, so the Yes button is looked up in the provider's markup.
        var popovers = Render<MudPopoverProvider>();

        var form = Render<CarbonIntensityScoreForm>(p => p.Add(x => x.ProjectDesignReviewPlan, pdrp)
            .Add(x => x.CarbonIntensityScoreInput, new CarbonIntensityScoreFormModel(pdrp, new())));
        Assert.DoesNotContain("Download CIS Certificate", form.Markup);
        await form.Find("[zaldetor-id=generate_cis_certificate_btn]").ClickAsync(new());

        var drawer = form.FindComponent<CarbonIntensityScoreDrawer>();
        // Values are set through the components' ValueChanged callbacks on the renderer's
        // dispatcher, rather than by typing into the DOM.
        await drawer.InvokeAsync(() => drawer.FindComponent<MudSelect<string>>().Instance.ValueChanged.InvokeAsync("Milk"));
        await drawer.InvokeAsync(() => drawer.FindComponent<MudNumericField<double?>>().Instance.ValueChanged.InvokeAsync(100));
        await drawer.FindAll("button").Single(b => b.TextContent.Contains("Generate CIS Certificate")).ClickAsync(new());
        await popovers.WaitForElements(".mud-popover-open button").Single(b => b.TextContent.Trim() == "Yes").ClickAsync(new());

        // Generation calls the server asynchronously, so the test waits for the markup to change
        // instead of asserting at once.
        form.WaitForAssertion(() => Assert.Contains("Download CIS Certificate", form.Markup), TimeSpan.FromSeconds(5));
        var score = Assert.Single((await api.Send(new GetCarbonIntensityScoresRequestCommand { PdrpId = pdrp.Id })).Data.CarbonIntensityScores);
        Assert.Equal(("Milk", 1000, 600), (score.ProductName, score.BaselineScore, score.ProjectScore));
        Assert.Contains("1000", form.Markup);
        Assert.Contains("600", form.Markup);

        // Generating already starts a download, so clicking Download must raise the count by
        // exactly one from that baseline.
        int Downloads() => JSInterop.Invocations.Count(i => i.Identifier == "_blazorDowloadFileByteArrayPartitioned");
        var generated = Downloads();
        Assert.True(generated > 0);
        await form.FindAll("button").Single(b => b.TextContent.Contains("Download CIS Certificate")).ClickAsync(new());
        Assert.Equal(generated + 1, Downloads());

        await form.FindAll("button").Single(b => b.TextContent.Trim() == "Remove").ClickAsync(new());
        form.WaitForAssertion(() => Assert.DoesNotContain("Download CIS Certificate", form.Markup), TimeSpan.FromSeconds(5));
        Assert.Empty((await api.Send(new GetCarbonIntensityScoresRequestCommand { PdrpId = pdrp.Id })).Data.CarbonIntensityScores);
    }

    [Fact]
    public void GhgChangeHistory_RecordsAnEditAnAdditionAndADeletion_WithOldAndNewValues()
    {
        // Both sides hold the same herd section, with 100 animals stored and 120 edited, so
        // exactly one change is expected. Its path is built from the given prefix plus indexed
        // member names.
        var stored = new List<DairyGhg> { new() { DairyData = { herd_sections = { new HerdSection { phase = "Milk cows", animals = 100 } } } } };
        var edited = new List<DairyGhg> { new() { DairyData = { herd_sections = { new HerdSection { phase = "Milk cows", animals = 120 } } } } };
        var edit = Assert.Single(DairyGHGChangeHistory.GetChangedPropertyDairyGhg("baseline", edited, stored));
        Assert.Equal(("baseline.dairyGhg[0].dairyData.herd_sections[0].animals", "100", "120", "edited"), (edit.ParameterName, edit.OldValue, edit.NewValue, edit.Action));

        edited[0].DairyData.herd_sections.Add(new HerdSection { phase = "Dry cows" });
        // A second herd section that exists only on the edited side is reported as added; its old
        // value may come back null or empty, so the test accepts both.
        var added = Assert.Single(DairyGHGChangeHistory.GetChangedPropertyDairyGhg("baseline", edited, stored), c => c.Action == "added");
        Assert.Equal(("baseline.dairyGhg[0].dairyData.herd_sections[1].phase", "", "Dry cows"), (added.ParameterName, added.OldValue ?? "", added.NewValue));

        // An empty edited list reports the stored leaves as deleted; only the phase entry is
        // checked here.
        var deleted = DairyGHGChangeHistory.GetChangedPropertyDairyGhg("baseline", new List<DairyGhg>(), stored);
        Assert.Contains(deleted, c => c.ParameterName == "baseline.dairyGhg[0].dairyData.herd_sections[0].phase" && c.OldValue == "Milk cows" && c.Action == "deleted");

        // The expected beef paths carry a beefGhg segment before beefData, and the assertion
        // matches that exact form.
        var beef = new List<Model.CFT.Beefs.BeefGhg> { new() { BeefData = { feed_components = { new Model.CFT.Beefs.FeedComponent { item = "Hay" } } } } };
        var feed = Assert.Single(BeefGHGChangeHistory.GetChangedPropertyBeefGhg("project", beef, new List<Model.CFT.Beefs.BeefGhg> { new() }));
        Assert.Equal(("project.beefGhg[0].beefGhg.beefData.feed_components[0].item", "Hay", "added"), (feed.ParameterName, feed.NewValue, feed.Action));

        // A stored calving rate of 0, compared against a fresh record, is expected as one deletion
        // with old value "0", so zero counts as a value rather than as missing.
        var zero = new List<Model.CFT.Beefs.BeefGhg> { new() { BeefData = { herd_characteristics = { calving_rate = 0 } } } };
        var cleared = Assert.Single(BeefGHGChangeHistory.GetChangedPropertyBeefGhg("project", new List<Model.CFT.Beefs.BeefGhg> { new() }, zero));
        Assert.Equal(("project.beefGhg[0].beefGhg.beefData.herd_characteristics.calving_rate", "0", "deleted"), (cleared.ParameterName, cleared.OldValue, cleared.Action));
    }
}
