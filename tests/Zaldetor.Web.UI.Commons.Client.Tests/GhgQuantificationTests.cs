/*
 * Integration tests that drive GHGCalculationsDrawer through bUnit against the API fixture shared
 * by the "api" collection, checking what ends up stored in a project design review plan for each
 * commodity. Almost every test copies the "pdrp-1" plan under a new id and, usually, opens the
 * drawer by setting the navigation address and calling PrepareAsync. It then acts on the commodity
 * view, tabs or cards inside and reloads the plan through the API to assert on what was saved.
 * Saves and computations can finish after the click returns, so stored state is read through
 * Eventually, which polls Load until a condition holds. The MudBlazor services, the app services
 * built from the fixture's configuration and the popover provider rendered in InitializeAsync are
 * shared by every render in a test.
 */
using Bunit;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.DependencyInjection;
using MudBlazor;
using MudBlazor.Services;
using Zaldetor.Model.CFT.Beefs;
using Zaldetor.Model.CFT.Crops;
using Zaldetor.Model.CFT.Dairys;
using Zaldetor.Model.CFT.Misc;
using Zaldetor.Model.CFT.OtherLivestock;
using Zaldetor.Model.CFT.Potatos;
using Zaldetor.Model.CFT.Rices;
using Zaldetor.Model.Projects.PDRP;
using Zaldetor.Web.UI.Commons.Client.CFT.GHG.Beef;
using Zaldetor.Web.UI.Commons.Client.CFT.GHG.Crop;
using Zaldetor.Web.UI.Commons.Client.CFT.GHG.Dairy;
using Zaldetor.Web.UI.Commons.Client.CFT.GHG.Livestock;
using Zaldetor.Web.UI.Commons.Client.CFT.GHG.Potato;
using Zaldetor.Web.UI.Commons.Client.CFT.GHG.Rice;
using Zaldetor.Web.UI.Commons.Client.CFT.Models.Crops;
using Zaldetor.Web.UI.Commons.Client.CFT.Models.Misc;
using Zaldetor.Web.UI.Commons.Client.Commands;
using Zaldetor.Web.UI.Commons.Client.Extensions;
using Zaldetor.Web.UI.Commons.Client.Shared.CreditClaims.GHG;
using Zaldetor.Web.UI.Commons.Client.Shared.CreditClaims.GHG.Beef;
using Zaldetor.Web.UI.Commons.Client.Shared.CreditClaims.GHG.Crop;
using Zaldetor.Web.UI.Commons.Client.Shared.CreditClaims.GHG.Potato;

namespace Zaldetor.Web.UI.Commons.Client.Tests;

/// <summary>Job 23: baseline and project GHG quantification per commodity, from GHGCalculationsDrawer through each drawer to the saved PDRP.</summary>
[Collection("api")]
public class GhgQuantificationTests : BunitContext, IAsyncLifetime
{
    /// <summary>
    /// Fixture from the "api" collection; it sends commands to the API and supplies the
    /// configuration the client services are built from.
    /// </summary>
    private readonly ApiFixture api;

    public GhgQuantificationTests(ApiFixture api)
    {
        this.api = api;
        // Loose mode makes JavaScript calls that no test sets up return default values instead of
        // failing the render.
        JSInterop.Mode = JSRuntimeMode.Loose;
        Services.AddMudServices();
        // Registers the client's services with the fixture's configuration, so components resolve
        // their dependencies from the same setup the test commands use.
        Services.AddServices(api.Configuration);
    }

    public Task InitializeAsync()
    {
        // MudBlazor popovers need a provider in the render tree, so it is rendered once before any
        // drawer is.
        Render<MudPopoverProvider>();
        return Task.CompletedTask;
    }

    /// <summary>
    /// Maps xUnit's Task-returning DisposeAsync onto the ValueTask one of BunitContext, so the
    /// bUnit context is disposed after each test.
    /// </summary>
    Task IAsyncLifetime.DisposeAsync() => base.DisposeAsync().AsTask();

    /// <summary>
    /// Reads the plan back through the API rather than from component state, so assertions see what
    /// was stored; the unknown-id test shows Pdrp coming back null for an id the server does not
    /// have.
    /// </summary>
    private async Task<ProjectDesignReviewPlan> Load(string id) => (await api.Send(new GetPdrpByIdRequestCommand { PdrpId = id })).Data.Pdrp;

    private async Task<ProjectDesignReviewPlan> NewPdrp(Action<ProjectDesignReviewPlan> setup = null)
    {
        // "pdrp-1" serves as the template; giving it a new GUID means each test writes its own
        // plan and sees no GHGs from other tests.
        var pdrp = await Load("pdrp-1");
        pdrp.Id = Guid.NewGuid().ToString();
        // Runs before the create command, so GHGs a test seeds into the plan are stored with it.
        setup?.Invoke(pdrp);
        await api.Send(new CreatePdrpRequestCommand { Pdrp = pdrp });
        // Reloads after creating, so the caller starts from the stored version.
        return await Load(pdrp.Id);
    }

    /// <summary>
    /// Calls get up to 101 times, 100 ms apart (about 10 seconds). It returns the last value even
    /// if done never held, so the caller's assertions report the failure.
    /// </summary>
    private static async Task<T> Eventually<T>(Func<Task<T>> get, Func<T, bool> done)
    {
        for (var i = 0; ; i++)
        {
            var value = await get();
            if (done(value) || i == 100) return value;
            await Task.Delay(100);
        }
    }

    /// <summary>Opens the section's drawer as a deep link does (page address .../{section}/{ghgId or create}).</summary>
    private async Task<IRenderedComponent<GHGCalculationsDrawer>> Open(ProjectDesignReviewPlan pdrp, string section, string ghgId)
    {
        // The address is set before rendering so the drawer starts at the section's deep link; a
        // null ghgId is written as "create".
        Services.GetRequiredService<NavigationManager>().NavigateTo($"/pdrp/{pdrp.Id}/{section}/{ghgId ?? "create"}");
        // Open is set to true so the drawer's content is part of the rendered markup that the
        // tests search.
        var drawer = Render<GHGCalculationsDrawer>(p => p.Add(x => x.Open, true));
        // PrepareAsync runs through InvokeAsync so the state changes it makes happen on the
        // renderer's dispatcher.
        await drawer.InvokeAsync(() => drawer.Instance.PrepareAsync(pdrp, "GHG Calculations", "claim-1", ghgId, section));
        return drawer;
    }

    /// <summary>
    /// Reuses the farm and crop filling of GhgCalculatorTests, so both test classes fill forms the
    /// same way.
    /// </summary>
    private static void Fill(FarmFormModel farm, CropFormModel crop, double hectares) => GhgCalculatorTests.Fill(farm, crop, hectares);

    /// <summary>
    /// One shared instance; FillFarm and the beef upload test put it in livestock GHGs' field
    /// lists.
    /// </summary>
    private static readonly GhgField NorthField = new() { FieldId = "field-1", FieldName = "North field" };

    /// <summary>
    /// Takes the first button in document order that has the save_btn id or a trimmed text of "Save
    /// &amp; Continue" or "Save". First throws if there is none.
    /// </summary>
    private static Task SaveAsync(IRenderedComponent<GHGCalculationsDrawer> drawer) => drawer.FindAll("button")
        .First(b => b.GetAttribute("zaldetor-id") == "save_btn" || b.TextContent.Trim() is "Save & Continue" or "Save").ClickAsync(new());

    /// <summary>
    /// For the baseline and the project section of a commodity: adds a GHG in its drawer and saves, reopens the
    /// saved GHG by its id, changes a value and saves; each time the reloaded PDRP holds the one GHG.
    /// </summary>
    private async Task AddAndEdit<TView, TGhg>(string commodity, string card, Action<TView, double> fill, Func<TView, double> shown,
        Func<ProjectDesignReviewPlan, List<TGhg>> baseline, Func<ProjectDesignReviewPlan, List<TGhg>> project, Func<TGhg, string> id, Func<TGhg, double> value)
        where TView : IComponent
    {
        // A single plan serves both sections, so the final overview should count exactly one GHG
        // in each.
        var pdrp = await NewPdrp();
        // Pairs each section path with the list its GHGs are stored in; the test lambdas give
        // baseline Year1 and the project's Ghg list.
        foreach (var (section, stored) in new[] { ("baseline/" + commodity, baseline), ("project/" + commodity, project) })
        {
            var drawer = await Open(pdrp, section, null);
            // The tracked value is 40: hectares of field size for crops, average temperature for
            // livestock.
            fill(drawer.FindComponent<TView>().Instance, 40);
            await SaveAsync(drawer);
            // Polled because the list can still be empty when the click returns.
            pdrp = await Eventually(() => Load(pdrp.Id), p => stored(p).Count > 0);
            var added = Assert.Single(stored(pdrp));
            Assert.Equal(40, value(added));

            // Reopens by the stored id, so this second pass goes through the edit path rather than
            // create.
            drawer = await Open(pdrp, section, id(added));
            var view = drawer.FindComponent<TView>().Instance;
            Assert.Equal(40, shown(view));
            // The card title is numbered 1 because it is the only GHG in the list.
            Assert.Contains($"{card} GHG Quantification 1", drawer.Markup);
            fill(view, 60);
            await SaveAsync(drawer);
            // Waits on the value reaching 60 rather than on the count, because the count is
            // already 1 before the edit lands.
            pdrp = await Eventually(() => Load(pdrp.Id), p => value(stored(p)[0]) == 60);
            // Same id and still a single entry, so the edit replaced the GHG in place instead of
            // appending a second one.
            Assert.Equal(id(added), id(Assert.Single(stored(pdrp))));
            Assert.Equal(60, value(stored(pdrp)[0]));
        }

        var overview = await Open(pdrp, "pdrp", null);
        // Exactly two overview paragraphs report ": 1 GHG": the baseline line and the project line
        // of this commodity.
        Assert.Equal(2, overview.FindAll("p").Count(p => p.TextContent.Contains(": 1 GHG")));
    }

    [Fact]
    public Task CropQuantification_AddsAndEditsBaselineAndProjectGhgs() => AddAndEdit<CropView, CropGhg>("crop", "Crop",
        (v, ha) => Fill(v.CropData.farm, v.CropData.crop, ha), v => v.CropData.crop.field_size.Value,
        p => p.BaselineGhgQuantification.Crop.Year1, p => p.ProjectGhgQuantification.Crop.Ghg, g => g.Id, g => g.CropData.crop.field_size.Value);

    [Fact]
    public Task RiceQuantification_AddsAndEditsBaselineAndProjectGhgs() => AddAndEdit<RiceView, RiceGhg>("rice", "Rice", (v, ha) =>
        {
            Fill(v.RiceData.farm, v.RiceData.crop, ha);
            v.RiceData.flooding.before_cultivation = "Not flooded pre-season (for < 180 days)";
            v.RiceData.flooding.during_cultivation = "Intermittently flooded";
            v.RiceData.flooding.time_under_cultivation.Value = 120;
            v.RiceData.flooding.time_under_cultivation.Unit = "day";
            v.RiceData.green_manure.amount.Value = 2;
            v.RiceData.green_manure.amount.Unit = "tonne / ha";
        }, v => v.RiceData.crop.field_size.Value,
        p => p.BaselineGhgQuantification.Rice.Year1, p => p.ProjectGhgQuantification.Rice.Ghg, g => g.Id, g => g.RiceData.crop.field_size.Value);

    [Fact]
    public Task PotatoQuantification_AddsAndEditsBaselineAndProjectGhgs() => AddAndEdit<PotatoView, PotatoGhg>("potato", "Potato", (v, ha) =>
        {
            // Potato also gets a seed amount of 2000 kg; field size carries the tracked value.
            Fill(v.PotatoData.farm, v.PotatoData.crop, ha);
            v.PotatoData.crop.seed_amount.Value = 2000;
            v.PotatoData.crop.seed_amount.Unit = "kg";
        }, v => v.PotatoData.crop.field_size.Value,
        p => p.BaselineGhgQuantification.Potato.Year1, p => p.ProjectGhgQuantification.Potato.Ghg, g => g.Id, g => g.PotatoData.crop.field_size.Value);

    private static void FillFarm(List<GhgField> fields, FarmFormModel farm, double temperature)
    {
        // Adds the field only when the list is empty, so the edit pass on a reopened GHG that
        // already holds one does not add a second.
        if (fields.Count == 0) fields.Add(NorthField);
        // Fills the farm through the crop filler with a throwaway crop form and 0 hectares; only
        // the farm part is kept.
        Fill(farm, new CropFormModel(), 0);
        // Average temperature is the value the livestock tests add and then edit (40, then 60).
        farm.average_temperature.Value = temperature;
    }

    [Fact]
    public Task BeefQuantification_AddsAndEditsBaselineAndProjectGhgs() => AddAndEdit<BeefView, BeefGhg>("beef", "Beef",
        (v, t) => FillFarm(v.BeefGhg.Fields, v.BeefData.farm, t), v => v.BeefData.farm.average_temperature.Value,
        p => p.BaselineGhgQuantification.Beef.Year1, p => p.ProjectGhgQuantification.Beef.Ghg, g => g.Id, g => g.BeefData.farm.average_temperature.Value);

    [Fact]
    public Task DairyQuantification_AddsAndEditsBaselineAndProjectGhgs() => AddAndEdit<DairyView, DairyGhg>("dairy", "Dairy",
        (v, t) => FillFarm(v.DairyGhg.Fields, v.DairyData.farm, t), v => v.DairyData.farm.average_temperature.Value,
        p => p.BaselineGhgQuantification.Dairy.Year1, p => p.ProjectGhgQuantification.Dairy.Ghg, g => g.Id, g => g.DairyData.farm.average_temperature.Value);

    [Fact]
    public Task OtherLivestockQuantification_AddsAndEditsBaselineAndProjectGhgs() => AddAndEdit<LivestockView, OtherLivestockGhg>("livestock", "Livestock",
        (v, t) => FillFarm(v.LivestockGhg.Fields, v.LivestockData.farm, t), v => v.LivestockData.farm.average_temperature.Value,
        p => p.BaselineGhgQuantification.OtherLivestock.Year1, p => p.ProjectGhgQuantification.OtherLivestock.Ghg, g => g.Id, g => g.OtherLivestockData.farm.average_temperature.Value);

    /// <summary>Under the quantification drawer (ShowErrors off) a valid save moves one tab and an invalid one stays with its messages.</summary>
    private async Task SaveAndContinue<TView>(string commodity, Action<TView> fill, string message) where TView : class, IComponent
    {
        // The fill only covers the farm, so the tab after it is left with required fields empty.
        var drawer = await Open(await NewPdrp(), "project/" + commodity, null);
        fill(drawer.FindComponent<TView>().Instance);
        for (var i = 0; i < 2; i++)
        {
            await SaveAsync(drawer);
            // After both saves the active tab is 1. The first save moves from the farm tab to the
            // next one, and the second is refused there and stays.
            Assert.Equal(1, ((IRenderedComponent<IComponent>)drawer.FindComponent<TView>()).FindComponent<MudTabs>().Instance.ActivePanelIndex);
        }
        // The message belongs to the unfilled tab, showing the refused save kept its validation
        // text on screen.
        Assert.Contains(message, drawer.Markup);
    }

    [Fact]
    public async Task BeefAndDairyQuantification_SaveAndContinue_MovesOneTabAtATime()
    {
        await SaveAndContinue<BeefView>("beef", v => FillFarm(v.BeefGhg.Fields, v.BeefData.farm, 9), "Production system is required.");
        await SaveAndContinue<DairyView>("dairy", v => FillFarm(v.DairyGhg.Fields, v.DairyData.farm, 9), "Main breed is required.");
    }

    /// <summary>A baseline GHG created in its drawer and computed in the same drawer is stored with its result, and its card shows.</summary>
    [Fact]
    public async Task BaselineCrop_CreatedThenComputedInOneDrawer_IsStoredWithItsResultAndItsCardShows()
    {
        var pdrp = await NewPdrp();
        var drawer = await Open(pdrp, "baseline/crop", null);
        var view = drawer.FindComponent<CropView>().Instance;
        Fill(view.CropData.farm, view.CropData.crop, 40);
        await SaveAsync(drawer);
        // Waits until the GHG is stored before Compute is clicked, so the computation runs on a
        // GHG that already has a stored entry.
        await Eventually(() => Load(pdrp.Id), p => p.BaselineGhgQuantification.Crop.Year1.Count > 0);
        await drawer.FindAll("button").Single(b => b.TextContent.Trim() == "Compute").ClickAsync(new());
        // Emission lines in the stored result mark the computation as saved.
        pdrp = await Eventually(() => Load(pdrp.Id), p => p.BaselineGhgQuantification.Crop.Year1[0].CropResult.total_emissions.Count > 0);
        // Still one Year1 entry, so computing updated the created GHG instead of adding another.
        Assert.NotEmpty(Assert.Single(pdrp.BaselineGhgQuantification.Crop.Year1).CropResult.total_emissions);
        Assert.Contains("Crop GHG Quantification 1", drawer.Markup);
    }

    /// <summary>
    /// Two project GHGs of the same crop: computing the second from its card saves its result in its own place
    /// (the entry is found by its id), leaving the first as it was.
    /// </summary>
    private async Task ComputeSecondOfTwo<TGhg>(string commodity, Func<TGhg> make, Func<ProjectDesignReviewPlan, List<TGhg>> stored, Func<TGhg, string> status, Func<TGhg, string> id)
    {
        var pdrp = await NewPdrp();
        var ghgs = new List<TGhg> { make(), make() };
        // Capitalises the first letter, e.g. "rice" becomes "Rice", which gives the data name
        // "ProjectRiceQuantification".
        var name = char.ToUpper(commodity[0]) + commodity[1..];
        // Writes both GHGs straight to the project section through the API, bypassing the drawer;
        // the partition is the plan's project period.
        await api.Send(new EditPdrpRequestCommand
        {
            Id = pdrp.Id, PartitionId = pdrp.ProjectPeriodId, Section = "projectGhgQuantification/" + commodity,
            Data = new($"Project{name}Quantification", new { Ghg = ghgs }),
        });
        pdrp = await Load(pdrp.Id);

        var drawer = await Open(pdrp, "project/" + commodity, null);
        // The second VIEW button opens the second GHG's card.
        await drawer.FindAll("button").Where(b => b.TextContent.Trim() == "VIEW").ElementAt(1).ClickAsync(new());
        await drawer.FindAll("button").Single(b => b.TextContent.Trim() == "Compute").ClickAsync(new());
        // Waits for any entry to report "computed", since the position it lands in is what is
        // asserted next.
        pdrp = await Eventually(() => Load(pdrp.Id), p => stored(p).Any(g => status(g) == "computed"));
        // The order is kept and only the second entry changed: the first is still pending and the
        // second is computed.
        Assert.Equal(new[] { "pending", "computed" }, stored(pdrp).Select(status));
        // The ids are the same and in the same order as written, so the result was stored on the
        // matching entry and nothing was added or swapped.
        Assert.Equal(ghgs.Select(id), stored(pdrp).Select(id));
    }

    [Fact]
    public async Task ProjectRiceAndPotato_ComputingOneOfTwoGhgsOfTheSameCrop_SavesItInItsOwnPlace()
    {
        await ComputeSecondOfTwo("rice", () =>
        {
            var data = new CFT.Models.Rices.RiceDataFormModel();
            data.crop.type = "Rice";
            Fill(data.farm, data.crop, 10);
            data.flooding.before_cultivation = "Not flooded pre-season (for < 180 days)";
            data.flooding.during_cultivation = "Continuously flooded";
            data.flooding.time_under_cultivation.Value = 120;
            data.flooding.time_under_cultivation.Unit = "day";
            // Built from a form model, converted with ToDbEntity and marked pending, so the card
            // shows it as not yet computed.
            return new RiceGhg { Id = Guid.NewGuid().ToString(), Status = "pending", RiceData = data.ToDbEntity() };
        }, p => p.ProjectGhgQuantification.Rice.Ghg, g => g.Status, g => g.Id);

        await ComputeSecondOfTwo("potato", () =>
        {
            var data = new CFT.Models.Potatos.PotatoDataFormModel();
            data.crop.type = "Potato";
            Fill(data.farm, data.crop, 20);
            data.crop.seed_amount.Value = 2000;
            data.crop.seed_amount.Unit = "kg";
            return new PotatoGhg { Id = Guid.NewGuid().ToString(), Status = "pending", PotatoData = data.ToDbEntity() };
        }, p => p.ProjectGhgQuantification.Potato.Ghg, g => g.Status, g => g.Id);
    }

    /// <summary>
    /// A computed crop GHG with a single "total" emission line of kg CO2e, dated by harvest year,
    /// used to build overview averages.
    /// </summary>
    private static CropGhg Crop(double kg, int year) => new()
    {
        Id = Guid.NewGuid().ToString(), Status = "computed", CropData = { crop = { harvesting_year = year } },
        CropResult = { total_emissions = { new() { name = "total", total_CO2e = kg } } }
    };

    [Fact]
    public async Task Overview_AveragesTheBaselineOverThreeYearsOrTakesItsAverageEntries_AndTheProjectOverItsHarvestYears()
    {
        var pdrp = await NewPdrp(p =>
        {
            // Baseline crop: 3000 + 1500 in Year1 plus 4500 in Year2 gives 9000 kg. Divided over
            // three years, Year3 empty included, that is 3000 kg, shown as "3 tCO2-e" across 3
            // GHGs.
            p.BaselineGhgQuantification.Crop.Year1 = new() { Crop(3000, 2020), Crop(1500, 2020) };
            p.BaselineGhgQuantification.Crop.Year2 = new() { Crop(4500, 2021) };
            // With UseAverage set, the rice baseline is its one averaged entry of 4500 kg, shown
            // as 4.5 t and 1 GHG; the 9000 kg Year1 entry is not used.
            p.BaselineGhgQuantification.Rice.UseAverage = true;
            p.BaselineGhgQuantification.Rice.AverageGhg = new() { new() { RiceResult = { total_emissions = { new() { total_CO2e = 4500 } } } } };
            p.BaselineGhgQuantification.Rice.Year1 = new() { new() { RiceResult = { total_emissions = { new() { total_CO2e = 9000 } } } } };
            // Project crop: 1000 + 2000 + 5000 = 8000 kg over the two harvest years 2024 and 2025,
            // giving 4000 kg, shown as 4 t.
            p.ProjectGhgQuantification.Crop.Ghg = new() { Crop(1000, 2024), Crop(2000, 2024), Crop(5000, 2025) };
        });
        // Keeps only the paragraphs with "annual average", in the order shown: crop baseline, crop
        // project, rice baseline, rice project.
        var lines = (await Open(pdrp, "pdrp", null)).FindAll("p").Select(p => p.TextContent).Where(t => t.Contains("annual average")).ToList();
        Assert.Equal("Baseline: 3 GHG, annual average 3 tCO2-e", lines[0]);
        Assert.Equal("Project: 3 GHG, annual average 4 tCO2-e", lines[1]);
        Assert.Equal("Baseline: 1 GHG, annual average 4.5 tCO2-e", lines[2]);
        // No project rice GHGs, so the count and the average are both zero.
        Assert.Equal("Project: 0 GHG, annual average 0 tCO2-e", lines[3]);
    }

    [Fact]
    public async Task SavingToAPlanTheServerDoesNotKnow_ShowsTheErrorAndStoresNothing()
    {
        var pdrp = await Load("pdrp-1");
        // The plan is never created under this id, so the server has nothing to save into.
        pdrp.Id = "missing";
        var drawer = await Open(pdrp, "project/crop", null);
        var view = drawer.FindComponent<CropView>().Instance;
        Fill(view.CropData.farm, view.CropData.crop, 40);
        await drawer.Find("[zaldetor-id=save_btn]").ClickAsync(new());
        var snackbar = Services.GetRequiredService<ISnackbar>();
        // The view saves after the click has returned (async void) and renders nothing after, so the snackbar is polled.
        Assert.True(await Eventually(() => Task.FromResult(snackbar.ShownSnackbars.Any(s => s.Severity == Severity.Error && s.Message == "We were unable to process your submission. Please, try later.")), shown => shown));
        // Confirms the failed save did not create a plan under the unknown id.
        Assert.Null((await api.Send(new GetPdrpByIdRequestCommand { PdrpId = "missing" })).Data.Pdrp);
    }

    [Fact]
    public async Task BaselineBeef_ResultsUploadedForTheOpenGhgAreSavedWithIt()
    {
        // The form only needs its farm filled; the crop form and 0 hectares are thrown away.
        var form = new CFT.Models.Beefs.BeefDataFormModel();
        Fill(form.farm, new CropFormModel(), 0);
        var ghg = new BeefGhg { Id = "beef-1", Status = "pending", Fields = { NorthField }, BeefData = form.ToDbEntity() };
        // The pending GHG is seeded into baseline Year1 so the drawer can open it by id.
        var pdrp = await NewPdrp(p => p.BaselineGhgQuantification.Beef.Year1.Add(ghg));
        var drawer = await Open(pdrp, "baseline/beef", ghg.Id);

        // The data file is built from the GHG's own stored data, so the upload matches the open
        // GHG.
        var data = Newtonsoft.Json.Linq.JObject.FromObject(ghg.BeefData);
        data["farm"]!["country"] = 1;
        // The results hold a summary total of "52000" and one enteric fermentation line.
        const string results = """[{"summary":{"emissions_total":["52000"]},"total_emissions":[{"name":"enteric_fermentation","CO2":"0","N2O":"0","CH4":"1500","total_CO2e":"52000"}]}]""";
        // Both files go to the drawer's InputFile in one upload, with the data wrapped in a JSON
        // array.
        await drawer.InvokeAsync(() => drawer.FindComponent<Microsoft.AspNetCore.Components.Forms.InputFile>().UploadFiles(
            InputFileContent.CreateFromText(new Newtonsoft.Json.Linq.JArray(data).ToString(), "data.json"), InputFileContent.CreateFromText(results, "results.json")));

        // Waits until the stored beef result holds emission lines, since the upload saves after it
        // returns.
        pdrp = await Eventually(() => Load(pdrp.Id), p => p.BaselineGhgQuantification.Beef.Year1[0].BeefResult.total_emissions.Count > 0);
        // The stored summary total is the uploaded "52000", and the GHG is still the only Year1
        // entry.
        Assert.Equal("52000", Assert.Single(pdrp.BaselineGhgQuantification.Beef.Year1).BeefResult.summary.emissions_total[0]);
    }

    // Baseline views: potato, crop, beef

    private static PotatoGhg Potato(double kg) => new() { Id = Guid.NewGuid().ToString(), PotatoResult = { total_emissions = { new() { CO2 = $"{kg}", total_CO2e = kg } } } };

    /// <summary>
    /// Beef keeps total_CO2e as a string, so kg is formatted into both CO2 and total_CO2e.
    /// </summary>
    private static BeefGhg Beef(double kg) => new() { Id = Guid.NewGuid().ToString(), BeefResult = { total_emissions = { new() { CO2 = $"{kg}", total_CO2e = $"{kg}" } } } };

    /// <summary>Opens a baseline saved on the 3-year average, switches the average off in its view, and returns the cards then shown.</summary>
    private async Task<IReadOnlyList<IRenderedComponent<TCard>>> CardsWithAverageOff<TView, TCard>(string commodity, Action<ProjectDesignReviewPlan> setup, Action<TView> off)
        where TView : IComponent where TCard : IComponent
    {
        var drawer = await Open(await NewPdrp(setup), "baseline/" + commodity, null);
        // The switch changes component state, so it runs on the dispatcher through InvokeAsync;
        // the cards are then read from the new render.
        await drawer.InvokeAsync(() => off(drawer.FindComponent<TView>().Instance));
        return drawer.FindComponents<TCard>();
    }

    [Fact]
    public async Task BaselineAverageSwitchedOff_Year1TabShowsYear1sRecord_NotTheAverageOnes()
    {
        var potato = Potato(3000);
        // Two average entries and one Year1 entry are seeded; after the switch exactly one card
        // shows, and it is the Year1 GHG.
        Assert.Equal(potato.Id, Assert.Single(await CardsWithAverageOff<BaselinePotatoView, PotatoQuantification>("potato", p =>
            p.BaselineGhgQuantification.Potato = new() { UseAverage = true, AverageGhg = { Potato(1000), Potato(1000) }, Year1 = { potato } }, v => v.ShowPotatoQuantification(false))).Instance.PotatoGhg.Id);

        var crop = Crop(3000, 2020);
        Assert.Equal(crop.Id, Assert.Single(await CardsWithAverageOff<BaselineCropView, CropQuantification>("crop", p =>
            p.BaselineGhgQuantification.Crop = new() { UseAverage = true, AverageGhg = { Crop(1000, 2020), Crop(1000, 2020) }, Year1 = { crop } }, v => v.ShowCropQuantification(false))).Instance.CropGhg.Id);

        var beef = Beef(3000);
        Assert.Equal(beef.Id, Assert.Single(await CardsWithAverageOff<BaselineBeefView, BeefQuantification>("beef", p =>
            p.BaselineGhgQuantification.Beef = new() { UseAverage = true, AverageGhg = { Beef(1000), Beef(1000) }, Year1 = { beef } }, v => v.ShowBeefQuantification(false))).Instance.BeefGhg.Id);

        // Rice, dairy and livestock cards need only an id here; fixed ids tell the Year1 entry
        // apart from the two empty average entries.
        var rice = new RiceGhg { Id = "rice-year1" };
        Assert.Equal(rice.Id, Assert.Single(await CardsWithAverageOff<Shared.CreditClaims.GHG.Rice.BaselineRiceView, Shared.CreditClaims.GHG.Rice.RiceQuantification>("rice", p =>
            p.BaselineGhgQuantification.Rice = new() { UseAverage = true, AverageGhg = { new(), new() }, Year1 = { rice } }, v => v.ShowRiceQuantification(false))).Instance.RiceGhg.Id);

        var dairy = new DairyGhg { Id = "dairy-year1" };
        Assert.Equal(dairy.Id, Assert.Single(await CardsWithAverageOff<Shared.CreditClaims.GHG.Dairy.BaselineDairyView, Shared.CreditClaims.GHG.Dairy.DairyQuantification>("dairy", p =>
            p.BaselineGhgQuantification.Dairy = new() { UseAverage = true, AverageGhg = { new(), new() }, Year1 = { dairy } }, v => v.ShowDairyQuantification(false))).Instance.DairyGhg.Id);

        var livestock = new OtherLivestockGhg { Id = "livestock-year1" };
        Assert.Equal(livestock.Id, Assert.Single(await CardsWithAverageOff<Shared.CreditClaims.GHG.Livestock.BaselineLivestockView, Shared.CreditClaims.GHG.Livestock.LivestockQuantification>("livestock", p =>
            p.BaselineGhgQuantification.OtherLivestock = new() { UseAverage = true, AverageGhg = { new(), new() }, Year1 = { livestock } }, v => v.ShowLivestockQuantification(false))).Instance.OtherLivestockGhg.Id);
    }

    // Baseline views: rice, dairy, livestock

    private static void FillRice(RiceView v, double hectares)
    {
        // Fills farm, crop and flooding like the rice quantification test, without green manure.
        Fill(v.RiceData.farm, v.RiceData.crop, hectares);
        v.RiceData.flooding.before_cultivation = "Not flooded pre-season (for < 180 days)";
        v.RiceData.flooding.during_cultivation = "Intermittently flooded";
        v.RiceData.flooding.time_under_cultivation.Value = 120;
        v.RiceData.flooding.time_under_cultivation.Unit = "day";
    }

    /// <summary>A GHG created in a baseline section's drawer while its Year 2 tab is shown is stored in Year 2 alone.</summary>
    private async Task CreatedOnYear2Tab<TBaseline, TView, TGhg>(string commodity, Action<TView> fill, Func<ProjectDesignReviewPlan, List<TGhg>[]> years)
        where TBaseline : IComponent where TView : IComponent
    {
        var pdrp = await NewPdrp();
        var drawer = await Open(pdrp, "baseline/" + commodity, null);
        // Clicks the tab whose text is exactly "Year 2" inside the commodity's baseline component,
        // before the view is filled.
        await drawer.FindComponent<TBaseline>().FindAll(".mud-tab").First(t => t.TextContent == "Year 2").ClickAsync(new());
        fill(drawer.FindComponent<TView>().Instance);
        await SaveAsync(drawer);
        pdrp = await Eventually(() => Load(pdrp.Id), p => years(p).Any(y => y.Count > 0));
        // Counts for Year1, Year2 and Year3: only Year2 received the GHG.
        Assert.Equal(new[] { 0, 1, 0 }, years(pdrp).Select(y => y.Count));
    }

    [Fact]
    public async Task BaselineViews_AGhgCreatedOnTheYear2Tab_IsStoredInYear2()
    {
        // The cast gives the lambda a type so var can hold it; the six calls below use it to list
        // the three year lists of each commodity.
        var b = (Func<ProjectDesignReviewPlan, Model.Projects.PDRP.GHG.BaselineGhgQuantification>)(p => p.BaselineGhgQuantification);
        await CreatedOnYear2Tab<Shared.CreditClaims.GHG.Rice.BaselineRiceView, RiceView, RiceGhg>("rice",
            v => FillRice(v, 40), p => new[] { b(p).Rice.Year1, b(p).Rice.Year2, b(p).Rice.Year3 });
        await CreatedOnYear2Tab<Shared.CreditClaims.GHG.Livestock.BaselineLivestockView, LivestockView, OtherLivestockGhg>("livestock",
            v => FillFarm(v.LivestockGhg.Fields, v.LivestockData.farm, 9), p => new[] { b(p).OtherLivestock.Year1, b(p).OtherLivestock.Year2, b(p).OtherLivestock.Year3 });
        await CreatedOnYear2Tab<Shared.CreditClaims.GHG.Dairy.BaselineDairyView, DairyView, DairyGhg>("dairy",
            v => FillFarm(v.DairyGhg.Fields, v.DairyData.farm, 9), p => new[] { b(p).Dairy.Year1, b(p).Dairy.Year2, b(p).Dairy.Year3 });
        await CreatedOnYear2Tab<BaselinePotatoView, PotatoView, PotatoGhg>("potato",
            v => Fill(v.PotatoData.farm, v.PotatoData.crop, 40), p => new[] { b(p).Potato.Year1, b(p).Potato.Year2, b(p).Potato.Year3 });
        await CreatedOnYear2Tab<BaselineCropView, CropView, CropGhg>("crop",
            v => Fill(v.CropData.farm, v.CropData.crop, 40), p => new[] { b(p).Crop.Year1, b(p).Crop.Year2, b(p).Crop.Year3 });
        await CreatedOnYear2Tab<BaselineBeefView, BeefView, BeefGhg>("beef",
            v => FillFarm(v.BeefGhg.Fields, v.BeefData.farm, 9), p => new[] { b(p).Beef.Year1, b(p).Beef.Year2, b(p).Beef.Year3 });
    }

    /// <summary>Six baseline GHGs of 1 t CO2 each in Year 1 fill two pages; the Year 1 total shown with the first page is 6 t.</summary>
    [Fact]
    public async Task BaselineViews_AYearsTotal_SumsAllItsGhgsNotOnlyTheShownPage()
    {
        var pdrp = await NewPdrp(p =>
        {
            var b = p.BaselineGhgQuantification;
            for (var i = 0; i < 6; i++)
            {
                // Rice, dairy and livestock entries set only CO2; potato, crop and beef use the
                // helpers. Each entry is 1000 kg, so six make 6 t.
                b.Rice.Year1.Add(new() { RiceResult = { total_emissions = { new() { CO2 = "1000" } } } });
                b.Dairy.Year1.Add(new() { DairyResult = { total_emissions = { new() { CO2 = "1000" } } } });
                b.OtherLivestock.Year1.Add(new() { OtherLivestockResult = { total_emissions = { new() { CO2 = "1000" } } } });
                b.Potato.Year1.Add(Potato(1000));
                b.Crop.Year1.Add(Crop(1000, 2020));
                b.Beef.Year1.Add(Beef(1000));
            }
        });
        // Livestock labels its total "Total Year 1" where the others use "Year 1 Total".
        foreach (var (commodity, label) in new[] { ("rice", "Year 1 Total"), ("dairy", "Year 1 Total"), ("livestock", "Total Year 1"), ("potato", "Year 1 Total"), ("crop", "Year 1 Total"), ("beef", "Year 1 Total") })
        {
            // Single requires exactly one alert holding the label, so the year's total shows once
            // even though the GHGs span two pages.
            var total = (await Open(pdrp, "baseline/" + commodity, null)).FindAll(".mud-alert-message").Single(d => d.TextContent.Contains(label));
            // Whitespace is stripped from both sides, so any spacing of "Year 1 Total 6 tCO2-e"
            // matches "Year1Total6tCO2-e".
            Assert.EndsWith((label + "6tCO2-e").Replace(" ", ""), System.Text.RegularExpressions.Regex.Replace(total.TextContent, @"\s", ""));
        }
    }
}
