/*
 * Drives the beef, dairy and other livestock assessment drawers through bunit against an API
 * fixture. Each test fills the form models that the rendered view exposes, presses Save, and
 * checks which tab is active and which error texts appear. The helpers Tab, Summary, SaveAsync and
 * NextAsync read that state, so each test's steps must follow tab order. The OnChange callbacks
 * play the host: they keep the last (Ghg, Valid) pair and set Status when a save hands over a new
 * data object. Dairy results come from a Compute button, while beef and other livestock results
 * come from uploaded data and result files that must match the saved data.
 */
using Bunit;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.Extensions.DependencyInjection;
using MudBlazor;
using MudBlazor.Services;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Zaldetor.Model.CFT.Beefs;
using Zaldetor.Model.CFT.Dairys;
using Zaldetor.Model.CFT.Misc;
using Zaldetor.Model.CFT.OtherLivestock;
using Zaldetor.Model.Projects.PDRP;
using Zaldetor.Web.UI.Commons.Client.CFT.GHG.Beef;
using Zaldetor.Web.UI.Commons.Client.CFT.GHG.Dairy;
using Zaldetor.Web.UI.Commons.Client.CFT.GHG.Livestock;
using Zaldetor.Web.UI.Commons.Client.CFT.Models.Beefs;
using Zaldetor.Web.UI.Commons.Client.CFT.Models.Livestocks;
using Zaldetor.Web.UI.Commons.Client.CFT.Models.Misc;
using Zaldetor.Web.UI.Commons.Client.Commands;
using Zaldetor.Web.UI.Commons.Client.Extensions;
using Zaldetor.Web.UI.Commons.Client.Helper;

namespace Zaldetor.Web.UI.Commons.Client.Tests;

/// <summary>Jobs 19-21: beef, dairy and other livestock assessments through their drawers, tabs and results.</summary>
[Collection("api")]
public class LivestockGhgTests : BunitContext, IAsyncLifetime
{
    /// <summary>
    /// Shared through the "api" collection; it supplies the configuration for the registered
    /// services and Send for fetching the plan.
    /// </summary>
    private readonly ApiFixture api;
    /// <summary>
    /// Kept so a test can read snackbar messages from this provider's markup, as the beef upload
    /// test does.
    /// </summary>
    private IRenderedComponent<MudSnackbarProvider> snackbar;
    /// <summary>
    /// MudSelect lists open inside this provider, so dropdown items are found and clicked through
    /// it rather than through the drawer.
    /// </summary>
    private IRenderedComponent<MudPopoverProvider> popovers;

    public LivestockGhgTests(ApiFixture api)
    {
        this.api = api;
        // Loose mode makes JS calls that are not set up return default values instead of throwing.
        // This matters because the drawers call into JS while rendering.
        JSInterop.Mode = JSRuntimeMode.Loose;
        // Services are registered here, before InitializeAsync renders anything. Bunit builds the
        // service provider on the first render.
        Services.AddMudServices();
        Services.AddServices(api.Configuration);
    }

    public Task InitializeAsync()
    {
        // Both providers are rendered before the test body runs, so the popovers and snackbars
        // that the drawers open have a host.
        popovers = Render<MudPopoverProvider>();
        snackbar = Render<MudSnackbarProvider>();
        return Task.CompletedTask;
    }

    /// <summary>
    /// Explicit interface implementation that forwards xunit's async teardown to BunitContext's own
    /// disposal.
    /// </summary>
    Task IAsyncLifetime.DisposeAsync() => base.DisposeAsync().AsTask();

    /// <summary>
    /// Every test indexes ProjectArea.Fields[0] of this stored plan, so the plan must have at least
    /// one project-area field.
    /// </summary>
    private async Task<ProjectDesignReviewPlan> Pdrp() => (await api.Send(new GetPdrpByIdRequestCommand { PdrpId = "pdrp-1" })).Data.Pdrp;

    /// <summary>
    /// Fills only the farm values that the tests need for the farm tab to pass once a field is also
    /// selected.
    /// </summary>
    private static void Fill(FarmFormModel farm)
    {
        farm.climate = "Cool Temperate Moist";
        farm.soil_characteristics = "High Activity Clay Soils";
        farm.average_temperature.Value = 9;
        farm.average_temperature.Unit = "°C";
    }

    /// <summary>
    /// Before this runs, the milk tab reports "Main breed is required."; these values let tab 1
    /// pass.
    /// </summary>
    private static void Fill(Web.UI.Commons.Client.CFT.Models.Dairys.MilkProductionFormModel milk)
    {
        milk.variety = "Holstein-Friesian";
        milk.reporting_year = 2024;
        milk.date_time = "start";
        milk.date_month = 1;
        milk.product_dry.Value = 800000;
        milk.product_dry.Unit = "kg";
        milk.fat_content = 4.1;
        milk.protein_content = 3.4;
        milk.protein_measure = 1;
    }

    /// <summary>
    /// Weights and sale and purchase figures are fixed, so only phase and head count vary. A count
    /// of 0 is used to make a herd count as absent.
    /// </summary>
    private static HerdSectionFormModel Herd(string phase, int animals) => new()
    {
        phase = phase, animals = animals, live_weight = { Value = 600, Unit = "kg" }, sold_animals = 10, sold_weight = { Value = 550, Unit = "kg" },
        purchased_animals = 5, purchased_weight = { Value = 400, Unit = "kg" },
    };

    /// <summary>
    /// Reads the active panel index of the first MudTabs in the drawer. Index 0 is the farm tab.
    /// </summary>
    private static int Tab(IRenderedComponent<IComponent> cut) => cut.FindComponent<MudTabs>().Instance.ActivePanelIndex;

    /// <summary>
    /// Joins the trimmed text of every error-coloured typography element with "|". An empty string
    /// means no error is shown, and the result doubles as the assertion message.
    /// </summary>
    private static string Summary(IRenderedComponent<IComponent> cut) => string.Join("|", cut.FindAll(".mud-typography.mud-error-text").Select(e => e.TextContent.Trim()));

    /// <summary>
    /// Matches either label, so the same helper presses the middle tabs' "Save &amp; Continue" and
    /// the last tab's "Save".
    /// </summary>
    private static async Task SaveAsync(IRenderedComponent<IComponent> cut) =>
        await cut.FindAll("button").First(b => b.TextContent.Trim() is "Save & Continue" or "Save").ClickAsync(new());

    /// <summary>Saves the open tab and checks that the view moves to the next one (the last tab stays, with no errors).</summary>
    private static async Task NextAsync(IRenderedComponent<IComponent> cut, int from, int last)
    {
        // With from = 3 and last = 7, the view must be on tab 3, then move to tab 4 after the
        // save. With from = 7, it must stay on 7 and Summary must be "".
        Assert.Equal(from, Tab(cut));
        await SaveAsync(cut);
        Assert.True(Tab(cut) == Math.Min(from + 1, last), Summary(cut));
        Assert.True(from < last || Summary(cut) == "", Summary(cut));
    }

    /// <summary>
    /// Each (Name, Json) pair becomes an in-memory file, so a single call can upload a data file
    /// and a results file together. The upload runs through InvokeAsync on the renderer's
    /// dispatcher.
    /// </summary>
    private static async Task UploadAsync(IRenderedComponent<IComponent> cut, params (string Name, string Json)[] files) =>
        await cut.InvokeAsync(() => cut.FindComponent<InputFile>().UploadFiles(files.Select(f => InputFileContent.CreateFromText(f.Json, f.Name)).ToArray()));

    [Fact]
    public async Task DairyAssessment_WalksItsTabsInOrder_RefusesEmptyFields_AndComputesResultsThatFollowTheHerdAndFeed()
    {
        var pdrp = await Pdrp();
        (DairyGhg Ghg, bool Valid) changed = default;
        // The reference to the DairyData last seen in OnChange. A different reference marks data
        // produced by a save.
        DairyData saved = null;
        // As a host does: a save (new data) makes the assessment pending computation, or in progress while invalid.
        var drawer = Render<DairyGhgDrawer>(p => p.Add(x => x.ProjectDesignReviewPlan, pdrp).Add(x => x.IsShow, true)
            .Add(x => x.OnChange, ((DairyGhg Ghg, bool Valid) e) =>
            {
                changed = e;
                // Only a new data object changes Status. An OnChange that repeats the same
                // DairyData, such as after Compute, leaves the status the drawer set, for example
                // "computed".
                if (!ReferenceEquals(e.Ghg.DairyData, saved))
                {
                    e.Ghg.Status = e.Valid ? "pending" : "inProgress";
                }
                saved = e.Ghg.DairyData;
            }));
        // A null assessment opens the drawer on a new, empty one.
        await drawer.InvokeAsync(() => drawer.Instance.Prepare(null, "Back", "baseline"));
        IRenderedComponent<IComponent> cut = drawer;
        var view = drawer.FindComponent<DairyView>().Instance;
        var data = view.DairyData;

        // The first save with nothing filled must stay on tab 0 and report the missing field
        // selection.
        await SaveAsync(cut);
        Assert.Equal(0, Tab(cut));
        Assert.Contains("At least one field should be selected.", Summary(cut));
        // The field is added straight to the view's assessment, as a picker would do, using the
        // plan's first field.
        view.DairyGhg.Fields.Add(new GhgField { FieldId = pdrp.ProjectArea.Fields[0].Id, FieldName = pdrp.ProjectArea.Fields[0].Name });
        Fill(data.farm);
        await NextAsync(cut, 0, 7);

        await SaveAsync(cut);
        Assert.Equal(1, Tab(cut));
        Assert.Contains("Main breed is required.", Summary(cut));
        Fill(data.milk_production);
        await NextAsync(cut, 1, 7);

        data.herd_sections.Add(Herd("Milk cows", 100));
        // The herd row is added to the list directly, so a re-render is needed before the view
        // shows it and Save validates it.
        drawer.Render();
        await NextAsync(cut, 2, 7);

        // The grazing tab now holds one row, named after the only herd section. That row's days
        // are blank until set.
        Assert.Equal("Milk cows", Assert.Single(data.grazing).herd_section);
        await SaveAsync(cut);
        Assert.Contains("The days of grazing are required.", Summary(cut));
        data.grazing[0].days = 150;
        data.grazing[0].hours = 8;
        await NextAsync(cut, 3, 7);

        await SaveAsync(cut);
        Assert.Contains("Require at least one feed component", Summary(cut));
        // The single row gives "Milk cows" all its feed (100 %) as 12 kg of dry matter.
        data.feed_components.Add(new Web.UI.Commons.Client.CFT.Models.Dairys.FeedComponentFormModel
        {
            herd_section = "Milk cows", item = "Grass silage", region = "Europe", percentage = 100, dry_matter = { Value = 12, Unit = "kg" },
        });
        drawer.Render();
        await NextAsync(cut, 4, 7);
        // Tabs 5 to 7 need no input here. The step at 7 stays put and must show no errors.
        for (var tab = 5; tab <= 7; tab++)
        {
            await NextAsync(cut, tab, 7);
        }

        Assert.True(changed.Valid);
        Assert.Equal("Holstein-Friesian", changed.Ghg.DairyData.milk_production.variety);
        Assert.Equal(100, changed.Ghg.DairyData.herd_sections.Single().animals);
        // The first total is kept so the next two computations can be compared against it.
        var first = await ComputeAsync(cut, changed.Ghg);
        Assert.Contains("Enteric fermentation", cut.Markup);
        Assert.True(double.Parse(changed.Ghg.DairyResult.summary.emissions_per_fpcm[0], System.Globalization.CultureInfo.InvariantCulture) > 0);

        // Raising the herd from 100 to 150 head and saving must raise the computed total.
        data.herd_sections[0].animals = 150;
        await SaveAsync(cut);
        var bigger = await ComputeAsync(cut, changed.Ghg);
        Assert.True(bigger > first);

        // Swapping grass silage for a soy-based compound feed must raise the total again above the
        // 150-head figure.
        data.feed_components[0].item = "Compound dairy feed: high (46%) soy, high protein";
        await SaveAsync(cut);
        Assert.True(await ComputeAsync(cut, changed.Ghg) > bigger);
    }

    private static async Task<double> ComputeAsync(IRenderedComponent<IComponent> cut, DairyGhg ghg)
    {
        // Requires exactly one "Compute" button in the drawer. It then polls for up to 10 seconds
        // until the status reads "computed".
        await cut.FindAll("button").Single(b => b.TextContent.Trim() == "Compute").ClickAsync(new());
        cut.WaitForAssertion(() => Assert.Equal("computed", ghg.Status), TimeSpan.FromSeconds(10));
        // Parsed with the invariant culture because the result holds numbers as text, such as
        // "52000".
        return double.Parse(ghg.DairyResult.summary.emissions_total[0], System.Globalization.CultureInfo.InvariantCulture);
    }

    /// <summary>Opens the dairy drawer, as a host does, on a stored assessment of 100 milk cows (valid up to the feed) at a tab.</summary>
    private async Task<(IRenderedComponent<IComponent> Cut, DairyView View, DairyGhg Ghg)> OpenDairyAsync(int tab, Action<Web.UI.Commons.Client.CFT.Models.Dairys.DairyDataFormModel> edit = null)
    {
        // Builds stored data that is valid up to the feed tab: farm, milk, 100 "Milk cows" and one
        // matching grazing row. The optional edit adds rows before conversion.
        var form = new Web.UI.Commons.Client.CFT.Models.Dairys.DairyDataFormModel();
        Fill(form.farm);
        Fill(form.milk_production);
        form.herd_sections.Add(Herd("Milk cows", 100));
        form.grazing.Add(new Web.UI.Commons.Client.CFT.Models.Misc.GrazingFormModel { herd_section = "Milk cows", category = 2, quality = 1, days = 150, hours = 8 });
        edit?.Invoke(form);
        var ghg = new DairyGhg { Status = "pending", DairyData = form.ToDbEntity() };
        // Starts as the stored object, so opening the drawer does not change the "pending" status;
        // only a save that hands over new data does.
        var saved = ghg.DairyData;
        var pdrp = await Pdrp();
        var drawer = Render<DairyGhgDrawer>(p => p.Add(x => x.ProjectDesignReviewPlan, pdrp).Add(x => x.IsShow, true)
            .Add(x => x.OnChange, ((DairyGhg Ghg, bool Valid) e) =>
            {
                if (!ReferenceEquals(e.Ghg.DairyData, saved)) e.Ghg.Status = e.Valid ? "pending" : "inProgress";
                saved = e.Ghg.DairyData;
            }));
        // Passing an existing assessment and an id opens it for editing instead of creating one.
        await drawer.InvokeAsync(() => drawer.Instance.Prepare(ghg, "Back", "baseline", "dairy-1"));
        // Clicks the tab header at that index to jump straight there, skipping the tabs before it.
        await drawer.FindAll(".mud-tab")[tab].ClickAsync(new());
        return (drawer, drawer.FindComponent<DairyView>().Instance, ghg);
    }

    /// <summary>
    /// Clicks the first button whose trimmed text matches exactly.
    /// </summary>
    private static Task ClickAsync(IRenderedComponent<IComponent> cut, string text) => cut.FindAll("button").First(b => b.TextContent.Trim() == text).ClickAsync(new());

    /// <summary>
    /// No application method is set. The fertiliser test relies on saves passing without one.
    /// </summary>
    private static void Fill(FertiliserFormModel f)
    {
        f.type = "Urea";
        f.production = "Europe";
        f.application_date = "2024-04-15";
        f.application_rate.Value = 40;
        f.application_rate.Unit = "kg / ha";
    }

    [Fact]
    public async Task DairyFertilisers_StoredOrAdded_AskForNoApplicationMethod()
    {
        // Opens on tab 3 with one stored fertiliser. A second one is added through the button, so
        // both the stored and the added path are checked.
        var (cut, view, ghg) = await OpenDairyAsync(3, d => { d.fertilisers.Add(new FertiliserFormModel()); Fill(d.fertilisers[0]); });
        await ClickAsync(cut, "Add fertiliser application");
        Fill(view.DairyData.fertilisers[1]);
        await SaveAsync(cut);
        Assert.True(Tab(cut) == 4, Summary(cut));
        // Both rows must reach the saved data, and the save must have moved the view to tab 4.
        Assert.Equal(2, ghg.DairyData.fertilisers.Count);
    }

    [Fact]
    public async Task DairyFeed_RowsAddedOnTheTab_SaveByEitherMethod()
    {
        // The stored data has no feed, so each "Add Feed" click adds the single row that rows()
        // returns.
        var (cut, view, ghg) = await OpenDairyAsync(4);
        async Task AddRowAndSave(Func<List<Web.UI.Commons.Client.CFT.Models.Dairys.FeedComponentFormModel>> rows)
        {
            await ClickAsync(cut, "Add Feed");
            var row = rows().Single();
            (row.item, row.region, row.percentage, row.dry_matter.Value, row.dry_matter.Unit) = ("Grass silage", "Europe", 100, 12, "kg");
            await SaveAsync(cut);
            Assert.True(Tab(cut) == 5, Summary(cut));
        }

        await AddRowAndSave(() => view.DairyData.feed_components);
        Assert.Equal("Grass silage", ghg.DairyData.feed_components.Single().item);

        // Goes back to the feed tab and ticks the dry-matter checkbox. After that, rows are read
        // from the per-herd FeedView titled "Milk cows".
        await cut.FindAll(".mud-tab")[4].ClickAsync(new());
        await cut.Find("[zaldetor-id=is_dry_matter_check]").ClickAsync(new());
        await AddRowAndSave(() => cut.FindComponents<CFT.GHG.Dairy.FeedView>().First(f => f.Instance.Title == "Milk cows").Instance.FeedComponents);
        // The saved data must hold a single feed row, and it must carry the herd section from the
        // per-herd view.
        Assert.Equal("Milk cows", ghg.DairyData.feed_components.Single().herd_section);
    }

    [Fact]
    public async Task DairyManure_ChosenByCategory_CountsThatCategorysHeads()
    {
        var (cut, view, ghg) = await OpenDairyAsync(5);
        await ClickAsync(cut, "Add manure management");
        // This select lists strings. It is found by its placeholder, opened through its input div,
        // and its item is picked in the popover provider.
        cut.FindComponents<MudSelect<string>>().First(s => s.Instance.Placeholder == "Choose animal category").Find("div.mud-select-input").Click();
        popovers.WaitForElements(".mud-popover-open .mud-list-item").First(i => i.TextContent.Trim() == "Milk cows (lactating dairy cows)").Click();
        (view.DairyData.manure[0].type, view.DairyData.manure[0].allocation) = ("Liquid slurry with natural crust cover", 50);
        await SaveAsync(cut);
        Assert.True(Tab(cut) == 6, Summary(cut));
        // Reads the total_CO2e of the single "manure_management" row in the dairy result.
        double Manure() => double.Parse(ghg.DairyResult.total_emissions.Single(e => e.name == "manure_management").total_CO2e, System.Globalization.CultureInfo.InvariantCulture);

        await ComputeAsync(cut, ghg);
        var hundred = Manure();
        view.DairyData.herd_sections[0].animals = 150;
        await SaveAsync(cut);
        await ComputeAsync(cut, ghg);
        Assert.True(hundred > 0);
        // Manure emissions must scale with the head count: 150/100 = 1.5. If hundred were 2000.0,
        // about 3000.0 is expected, to one decimal place.
        Assert.Equal(hundred * 1.5, Manure(), 1);
    }

    /// <summary>
    /// A one-element array whose summary total 52000 equals the two rows' totals, 42000 + 10000.
    /// </summary>
    private const string BeefResultFile = """[{"summary":{"emissions_total":["52000"]},"total_emissions":[{"name":"enteric_fermentation","CO2":"0","N2O":"0","CH4":"1500","total_CO2e":"42000"},{"name":"manure_management","CO2":"0","N2O":"20","CH4":"168","total_CO2e":"10000"}]}]""";

    /// <summary>The input file the calculator's user downloads with the results: the stored data as the calculator writes it.</summary>
    private static string BeefDataFile(BeefData data, Action<JObject> edit = null)
    {
        // Serialises the stored beef data and sets farm.country to 1. The optional edit can change
        // a value to make the file mismatch the stored data.
        var file = JObject.FromObject(data);
        file["farm"]!["country"] = 1;
        edit?.Invoke(file);
        // Wrapped in a JSON array, the same shape as the results file.
        return new JArray(file).ToString();
    }

    [Fact]
    public async Task BeefAssessment_WalksItsEightTabsInOrder_AndShowsResultsOnlyFromAMatchingUpload()
    {
        var pdrp = await Pdrp();
        // An assessment with an id is added to Year 1 of the plan's beef baseline, so the drawer
        // edits an existing entry.
        var stored = new BeefGhg { Id = "beef-1" };
        pdrp.BaselineGhgQuantification.Beef.Year1.Add(stored);
        // Any GetCurrentUrl call returns this edit URL for beef-1.
        JSInterop.Setup<string>("GetCurrentUrl", _ => true).SetResult("http://localhost/ghg/pdrp-1/baselineBeefQuantification/beef-1/beef/edit");
        (BeefGhg Ghg, bool Valid) changed = default;
        var drawer = Render<BeefGhgDrawer>(p => p.Add(x => x.ProjectDesignReviewPlan, pdrp).Add(x => x.IsShow, true).Add(x => x.YearOption, "Year 1")
            .Add(x => x.FormAction, FormAction.Create).Add(x => x.OnChange, ((BeefGhg Ghg, bool Valid) e) => changed = e));
        await drawer.InvokeAsync(() => drawer.Instance.Prepare(stored, "Back", "baselineBeefQuantification", stored.Id));
        IRenderedComponent<IComponent> cut = drawer;
        var view = drawer.FindComponent<BeefView>().Instance;
        var data = view.BeefData;

        view.BeefGhg.Fields.Add(new GhgField { FieldId = pdrp.ProjectArea.Fields[0].Id, FieldName = pdrp.ProjectArea.Fields[0].Name });
        Fill(data.farm);
        await NextAsync(cut, 0, 7);

        // Without a production system, tab 1 must keep the view in place and report it.
        await SaveAsync(cut);
        Assert.Contains("Production system is required.", Summary(cut));
        data.beef_production.production_system = 1;
        data.beef_production.reporting_year = 2024;
        data.beef_production.date_start_time = "start";
        data.beef_production.date_start_month = 1;
        data.beef_production.date_end_time = "end";
        data.beef_production.date_end_month = 12;
        data.beef_production.date_end_year = 2024;
        await NextAsync(cut, 1, 7);

        // The herd list is still empty, so the save must ask for at least one animal.
        await SaveAsync(cut);
        Assert.Contains("At least one on-farm animal should be present.", Summary(cut));
        data.herd_sections.Add(Herd("Suckler cows", 80));
        drawer.Render();
        await NextAsync(cut, 2, 7);

        await SaveAsync(cut);
        Assert.Contains("The days of grazing are required.", Summary(cut));
        data.grazing[0].days = 200;
        data.grazing[0].hours = 12;
        data.grazing[0].category = 1;
        data.grazing[0].quality = 1;
        // Tabs 3 to 7 pass once the grazing row has days, hours, category and quality.
        for (var tab = 3; tab <= 7; tab++)
        {
            await NextAsync(cut, tab, 7);
        }
        Assert.True(changed.Valid);
        Assert.Equal(80, changed.Ghg.BeefData.herd_sections.Single().animals);
        // The feed approach saved is "average", which no step of this test set.
        Assert.Equal("average", changed.Ghg.BeefData.general.feed_approach);

        // The data file says 90 animals against the 80 stored, so the upload must be refused with
        // the field-mismatch snackbar and no status change.
        await UploadAsync(cut, ("data.json", BeefDataFile(changed.Ghg.BeefData, f => f["herd_sections"]![0]!["animals"] = 90)), ("results.json", BeefResultFile));
        Assert.NotEqual("computed", stored.Status);
        Assert.Contains("that does not correspond to the field in our system", snackbar.Markup);

        // A results file alone, with no data file, must also leave the status unchanged.
        await UploadAsync(cut, ("results.json", BeefResultFile));
        Assert.NotEqual("computed", stored.Status);

        // A data file matching the stored data makes the results stick: status "computed" and
        // total "52000".
        await UploadAsync(cut, ("data.json", BeefDataFile(changed.Ghg.BeefData)), ("results.json", BeefResultFile));
        Assert.Equal("computed", stored.Status);
        Assert.Equal("52000", stored.BeefResult.summary.emissions_total[0]);
        Assert.Contains("Enteric fermentation", cut.Markup);
        // Spaces are removed first, so the check finds "52" as a whole element text however it is
        // padded.
        Assert.Contains(">52<", cut.Markup.Replace(" ", ""));
    }

    [Fact]
    public async Task OtherLivestockAssessment_TicksALifePhase_WalksItsTabs_AndShowsTheUploadedResults()
    {
        var pdrp = await Pdrp();
        (OtherLivestockGhg Ghg, bool Valid) changed = default;
        var drawer = Render<LivestockGhgDrawer>(p => p.Add(x => x.ProjectDesignReviewPlan, pdrp).Add(x => x.IsShow, true)
            .Add(x => x.FormAction, FormAction.Create).Add(x => x.OnChange, ((OtherLivestockGhg Ghg, bool Valid) e) => changed = e));
        // A new other livestock assessment. This drawer's Prepare takes the scenario without a
        // back label.
        await drawer.InvokeAsync(() => drawer.Instance.Prepare(null, "baseline"));
        IRenderedComponent<IComponent> cut = drawer;
        var view = drawer.FindComponent<LivestockView>().Instance;
        var data = view.LivestockData;
        // This drawer is moved between tabs by clicking tab headers rather than relying on a save
        // to advance.
        async Task Open(int tab) => await cut.FindAll(".mud-tab")[tab].ClickAsync(new());

        view.LivestockGhg.Fields.Add(new GhgField { FieldId = pdrp.ProjectArea.Fields[0].Id, FieldName = pdrp.ProjectArea.Fields[0].Name });
        Fill(data.farm);
        await SaveAsync(cut);
        await Open(1);
        Assert.Equal(1, Tab(cut));
        await SaveAsync(cut);
        Assert.Contains("Livestock type is required.", Summary(cut));
        // Opens the int select with the given placeholder, clicks the item with that text, then
        // waits until no popover is open so the next Pick sees a fresh list.
        void Pick(string placeholder, string item)
        {
            cut.FindComponents<MudSelect<int>>().First(s => s.Instance.Placeholder == placeholder).Find("div.mud-select-input").Click();
            popovers.WaitForElements(".mud-popover-open .mud-list-item").First(i => i.TextContent.Trim() == item).Click();
            popovers.WaitForAssertion(() => Assert.Empty(popovers.FindAll(".mud-popover-open")));
        }
        Pick("Choose type", "Sheep");
        // The year is picked twice, and the name follows the last pick: "sheep_2024".
        Pick("Choose year", "2023");
        Pick("Choose year", "2024");
        Assert.Equal("sheep_2024", data.general.name);
        data.general.product_dry.Value = 12;
        data.general.product_dry.Unit = "tonne";
        await SaveAsync(cut);
        Assert.Equal("", Summary(cut));

        await Open(2);
        // Ticking the first checkbox adds one herd section with phase "Juvenile", whose count
        // starts blank.
        await cut.Find("label.mud-checkbox input").ChangeAsync(new() { Value = true });
        var herd = Assert.Single(data.herd_sections);
        Assert.Equal("Juvenile", herd.phase);
        await SaveAsync(cut);
        Assert.Contains("Number of animals is required.", Summary(cut));
        herd.animals = 300;
        herd.length_of_phase.Value = 6;
        herd.length_of_phase.Unit = "mo";
        herd.dry_matter_intake.Value = 1.2;
        herd.dry_matter_intake.Unit = "kg";
        await SaveAsync(cut);
        Assert.Equal("", Summary(cut));

        await Open(3);
        await SaveAsync(cut);
        await Open(4);
        await SaveAsync(cut);
        Assert.Equal("", Summary(cut));
        Assert.True(changed.Valid);
        Assert.Equal(300, changed.Ghg.OtherLivestockData.herd_sections.Single().animals);

        // The data file is built from the saved data, so it matches until it is edited.
        var dataFile = new JArray(JObject.FromObject(changed.Ghg.OtherLivestockData)).ToString();
        const string results = """[{"summary":{"emissions_total":["8400"],"emissions_per_product":["700"]},"total_emissions":[{"name":"enteric_fermentation","CO2":"0","N2O":"0","CH4":"300","total_CO2e":"8400"}]}]""";
        // Replacing "300" with "301" changes the animal count, and with it every other "300" in
        // the text, so the files no longer match and the upload is refused.
        await UploadAsync(cut, ("data.json", dataFile.Replace("300", "301")), ("results.json", results));
        Assert.NotEqual("computed", changed.Ghg.Status);
        await UploadAsync(cut, ("data.json", dataFile), ("results.json", results));
        Assert.Equal("computed", changed.Ghg.Status);
        Assert.Equal("700", changed.Ghg.OtherLivestockResult.summary.emissions_per_product[0]);
        Assert.Contains("Enteric fermentation", cut.Markup);
    }

    [Fact]
    public void TabRules_AskOnlyForWhatTheChosenOptionsNeed()
    {
        var livestock = new LivestockDataFormModel();
        // A juvenile herd with a count, phase length and intake is enough for the whole livestock
        // model to validate once the farm is filled.
        livestock.herd_sections.Add(new HerdSectionsFormModel { phase = "Juvenile", animals = 10, length_of_phase = { Value = 1, Unit = "y" }, dry_matter_intake = { Value = 1, Unit = "kg" } });
        var validator = new LivestockDataFormModel.LivestockDataValidator();
        Fill(livestock.farm);
        Assert.True(validator.Validate(livestock).IsValid);
        // Turning on waste water emissions makes the oxygen demand type required.
        livestock.waste_water.isWasteWaterEmissions = true;
        Assert.Contains(validator.Validate(livestock).Errors, e => e.ErrorMessage == "Oxygen demand type is required.");

        var beef = new BeefDataFormModel();
        // A grazing row for a herd of 0 animals is not checked, so an empty one passes. A row for
        // the 20 beef steers needs its days.
        beef.herd_sections.Add(Herd("Bulls", 0));
        beef.herd_sections.Add(Herd("Beef steers", 20));
        beef.grazing.Add(new Web.UI.Commons.Client.CFT.Models.Misc.GrazingFormModel { herd_section = "Bulls" });
        var grazing = new Web.UI.Commons.Client.CFT.Models.Misc.GrazingFormModel.GrazingListValidator();
        Assert.True(grazing.Validate(beef).IsValid);
        beef.grazing.Add(new Web.UI.Commons.Client.CFT.Models.Misc.GrazingFormModel { herd_section = "Beef steers" });
        Assert.Contains(grazing.Validate(beef).Errors, e => e.ErrorMessage == "The days of grazing are required.");

        // Average feed with a self-composed item asks for a base component and positive dry
        // matter, but not for an animal category.
        var feed = new Web.UI.Commons.Client.CFT.Models.Beefs.FeedComponentFormModel { isAverageFeed = true, item = "Compose your own feed" };
        var errors = new Web.UI.Commons.Client.CFT.Models.Beefs.FeedComponentFormModel.FeedComponentValidator().Validate(feed).Errors.Select(e => e.ErrorMessage).ToList();
        Assert.Contains("Base feed component is required", errors);
        Assert.Contains("Dry Matter value should be greated than 0.", errors);
        Assert.DoesNotContain("Animal category is required.", errors);

        var herds = new HerdSectionFormModel.HerdSectionListValidator();
        // A list whose only herd has 0 animals counts as having no animals on the farm.
        Assert.Contains(herds.Validate(new List<HerdSectionFormModel> { Herd("Cow", 0) }).Errors, e => e.ErrorMessage == "At least one on-farm animal should be present.");
    }
}
