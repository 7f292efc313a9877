/*
 * bUnit tests render the MudBlazor GHG calculator components against client services built from
 * the fixture's configuration. The components are driven the way a user would drive them. Drawers
 * report their state through OnChange callbacks, which the tests capture in local variables.
 * Shared helpers fill in a minimal valid form, click Save, and click Compute and wait. A
 * MudPopoverProvider is rendered once per test instance so that select lists have somewhere to
 * open.
 */
using Bunit;
using Microsoft.AspNetCore.Components;
using Microsoft.Azure.Cosmos.Spatial;
using Position = Microsoft.Azure.Cosmos.Spatial.Position;
using Microsoft.Extensions.DependencyInjection;
using MudBlazor;
using MudBlazor.Services;
using Zaldetor.Model.CFT.Crops;
using Zaldetor.Model.CFT.Misc;
using Zaldetor.Model.CFT.Potatos;
using Zaldetor.Model.CFT.Rices;
using Zaldetor.Model.Projects;
using Zaldetor.Model.Projects.PDRP;
using Zaldetor.Web.UI.Commons.Client.CFT.GHG;
using Zaldetor.Web.UI.Commons.Client.CFT.GHG.Crop;
using Zaldetor.Web.UI.Commons.Client.CFT.GHG.Potato;
using Zaldetor.Web.UI.Commons.Client.CFT.GHG.Rice;
using Zaldetor.Web.UI.Commons.Client.CFT.GHG.Shared;
using Zaldetor.Web.UI.Commons.Client.CFT.Models.Crops;
using Zaldetor.Web.UI.Commons.Client.CFT.Models.Misc;
using Zaldetor.Web.UI.Commons.Client.Commands;
using Zaldetor.Web.UI.Commons.Client.Extensions;
using Zaldetor.Web.UI.Commons.Client.Shared.CreditClaims.GHG.Crop;

namespace Zaldetor.Web.UI.Commons.Client.Tests;

/// <summary>Jobs 15-18 and 22: crop, rice and potato assessments through their drawers, views and results; the soil lookup; the year selects.</summary>
[Collection("api")]
public class GhgCalculatorTests : BunitContext, IAsyncLifetime
{
    /// <summary>
    /// Used only to load the review plan that the drawers and GeneralView are rendered with.
    /// </summary>
    private readonly ApiFixture api;
    /// <summary>
    /// MudSelect lists render inside this provider rather than inside the select, so Pick searches
    /// here for the list items.
    /// </summary>
    private IRenderedComponent<MudPopoverProvider> popovers;

    public GhgCalculatorTests(ApiFixture api)
    {
        this.api = api;
        // In loose mode, JS interop calls that the test did not plan for return default values
        // instead of throwing.
        JSInterop.Mode = JSRuntimeMode.Loose;
        Services.AddMudServices();
        // This registers the client's services with the fixture's configuration, so components
        // resolve the same services the app would.
        Services.AddServices(api.Configuration);
    }

    public Task InitializeAsync()
    {
        // This render runs after the constructor has finished registering services. bUnit does not
        // allow services to be added once the first component has been rendered.
        popovers = Render<MudPopoverProvider>();
        return Task.CompletedTask;
    }

    /// <summary>
    /// This bridges BunitContext's ValueTask-based DisposeAsync to the Task that IAsyncLifetime
    /// expects.
    /// </summary>
    Task IAsyncLifetime.DisposeAsync() => base.DisposeAsync().AsTask();

    /// <summary>
    /// Loads plan "pdrp-1" from the backend. The drawers and GeneralView need it as a parameter.
    /// </summary>
    private async Task<ProjectDesignReviewPlan> Pdrp() => (await api.Send(new GetPdrpByIdRequestCommand { PdrpId = "pdrp-1" })).Data.Pdrp;

    /// <summary>
    /// Sets the smallest set of farm and crop values that the validators accept. Because of the ??=
    /// below, a type that is already set, such as "Rice" or "Potato", is kept, and only a blank
    /// crop becomes "Wheat".
    /// </summary>
    internal static void Fill(FarmFormModel farm, CropFormModel crop, double hectares)
    {
        farm.climate = "Cool Temperate Moist";
        farm.soil_characteristics = "High Activity Clay Soils";
        farm.average_temperature.Value = 9;
        farm.average_temperature.Unit = "°C";
        crop.type ??= "Wheat";
        crop.harvesting_year = 2024;
        crop.field_size.Value = hectares;
        crop.field_size.Unit = 10;
        crop.product_fresh.Value = 300;
        crop.product_fresh.Unit = "tonne";
        crop.product_finished.Value = 290;
        crop.product_finished.Unit = "tonne";
        crop.residue.Value = 5;
        crop.residue.Unit = "tonne / ha";
        crop.residue.management = "Incorporated";
        crop.soil.drainage_id = 1;
    }

    /// <summary>
    /// Reads validation text from the rendered MudAlert elements, trimmed so that Contains can
    /// match exact messages.
    /// </summary>
    private static IEnumerable<string> Messages(IRenderedComponent<IComponent> cut) =>
        cut.FindAll(".mud-alert-message").Select(a => a.TextContent.Trim());

    /// <summary>
    /// Save is found by its zaldetor-id attribute, so changing the label does not break the lookup.
    /// </summary>
    private static async Task SaveAsync(IRenderedComponent<IComponent> cut) =>
        await cut.Find("[zaldetor-id=save_btn]").ClickAsync(new());

    /// <summary>
    /// Single throws if no button or more than one button reads "Compute". The wait gives the
    /// backend up to 10 seconds to move the status to "computed". The first emissions_total entry
    /// is parsed with the invariant culture, so "1.5" reads the same on any machine.
    /// </summary>
    private static async Task<double> ComputeAsync(IRenderedComponent<IComponent> cut, Func<GhgResults> summary, Func<string> status)
    {
        await cut.FindAll("button").Single(b => b.TextContent.Trim() == "Compute").ClickAsync(new());
        cut.WaitForAssertion(() => Assert.Equal("computed", status()), TimeSpan.FromSeconds(10));
        return double.Parse(summary().emissions_total[0], System.Globalization.CultureInfo.InvariantCulture);
    }

    [Fact]
    public async Task CropAssessment_RefusesEmptyFields_SavesTheFilledForm_AndComputesResultsThatFollowTheInput()
    {
        CropGhg changed = null;
        // OnChange overwrites changed on each save or compute, so changed always holds the
        // drawer's latest CropGhg.
        var drawer = Render<CropGhgDrawer>(p => p.Add(x => x.ProjectDesignReviewPlan, Pdrp().Result).Add(x => x.OnChange, (CropGhg g) => changed = g));
        // PrepareAsync runs through InvokeAsync so that it executes on the renderer's dispatcher.
        await drawer.InvokeAsync(() => drawer.Instance.PrepareAsync(true, "Back", null, "baseline"));
        // Upcasting lets the shared helpers accept any of the three drawers.
        IRenderedComponent<IComponent> cut = drawer;

        // Saving the empty form shows the errors but still raises OnChange, with status
        // "inProgress".
        await SaveAsync(cut);
        Assert.Contains("Crop name is required.", Messages(cut));
        Assert.Contains("Soil drainage is required.", Messages(cut));
        Assert.Equal("inProgress", changed.Status);

        var view = drawer.FindComponent<CropView>().Instance;
        // The view's model object is filled in place instead of typing into inputs. The next save
        // picks up these values.
        Fill(view.CropData.farm, view.CropData.crop, 40);
        view.CropData.fertilisers.Add(new FertiliserFormModel { type = "Urea", production = "Europe", rate_measure = "product", method = 1, application_date = "2024-04-15", application_rate = { Value = 150, Unit = "kg / ha" } });
        await SaveAsync(cut);
        Assert.DoesNotContain(Messages(cut), m => m.Contains("required"));
        // A save that passes validation moves the status from "inProgress" to "pending".
        Assert.Equal("pending", changed.Status);
        Assert.Equal("Wheat", changed.CropData.crop.type);
        Assert.Equal(150, changed.CropData.fertilisers.Single().application_rate.Value);

        var first = await ComputeAsync(cut, () => changed.CropResult.summary, () => changed.Status);
        Assert.True(first > 0);
        Assert.Contains("Fertiliser production", cut.Markup);

        // The rate is doubled from 150 to 300 and saved before computing, so the second compute
        // uses the new rate and must give a higher total.
        view.CropData.fertilisers[0].application_rate.Value = 300;
        await SaveAsync(cut);
        Assert.True(await ComputeAsync(cut, () => changed.CropResult.summary, () => changed.Status) > first);
    }

    [Fact]
    public async Task RiceAssessment_HidesResultsWhileInvalid_AndComputesMethaneFromTheFloodingRegime()
    {
        (RiceGhg Ghg, bool Valid) changed = default;
        // The rice drawer reports a tuple of the assessment and its validity instead of a status
        // alone.
        var drawer = Render<RiceGhgDrawer>(p => p.Add(x => x.ProjectDesignReviewPlan, Pdrp().Result).Add(x => x.IsShow, true)
            .Add(x => x.OnChange, ((RiceGhg RiceGhg, bool isValid) e) => changed = e));
        await drawer.InvokeAsync(() => drawer.Instance.Prepare(null, "Back", "baseline"));
        IRenderedComponent<IComponent> cut = drawer;

        await SaveAsync(cut);
        Assert.False(changed.Valid);
        Assert.Contains("Flooding during cultivation is required.", Messages(cut));
        Assert.Contains("Green manure amount is required.", Messages(cut));
        // While the form is invalid, no Compute button is rendered at all.
        Assert.DoesNotContain(cut.FindAll("button"), b => b.TextContent.Trim() == "Compute");

        var data = drawer.FindComponent<RiceView>().Instance.RiceData;
        // New rice data comes pre-typed as "Rice", so Fill leaves the type alone.
        Assert.Equal("Rice", data.crop.type);
        Fill(data.farm, data.crop, 10);
        // Together these set an intermittent flooding regime of 120 days plus 2 t/ha of green
        // manure, which clears the two required messages above.
        data.flooding.before_cultivation = "Not flooded pre-season (for < 180 days)";
        data.flooding.during_cultivation = "Intermittently flooded";
        data.flooding.time_under_cultivation.Value = 120;
        data.flooding.time_under_cultivation.Unit = "day";
        data.green_manure.amount.Value = 2;
        data.green_manure.amount.Unit = "tonne / ha";
        await SaveAsync(cut);
        Assert.True(changed.Valid);
        var intermittent = await ComputeAsync(cut, () => changed.Ghg.RiceResult.summary, () => changed.Ghg.Status);
        // Methane from the flooded paddy must show up as a positive CH4 value on the
        // "paddy_methane" row.
        Assert.Contains(changed.Ghg.RiceResult.total_emissions, e => e.name == "paddy_methane" && double.Parse(e.CH4, System.Globalization.CultureInfo.InvariantCulture) > 0);

        // Switching to continuous flooding while keeping everything else the same must raise the
        // total above the intermittent run.
        data.flooding.during_cultivation = "Continuously flooded";
        await SaveAsync(cut);
        Assert.True(await ComputeAsync(cut, () => changed.Ghg.RiceResult.summary, () => changed.Ghg.Status) > intermittent);

        // The computed assessment is kept before the form is made invalid again.
        var computed = changed.Ghg;
        data.flooding.during_cultivation = "";
        await SaveAsync(cut);
        Assert.False(changed.Valid);
        // Re-preparing with an existing computed assessment must show RiceResults even though the
        // form has just been saved as invalid.
        await drawer.InvokeAsync(() => drawer.Instance.Prepare(new RiceGhg { Status = "computed", RiceResult = computed.RiceResult }, "Back", "baseline"));
        drawer.WaitForAssertion(() => Assert.NotEmpty(drawer.FindComponents<Web.UI.Commons.Client.CFT.GHG.Results.RiceResults>()));
    }

    [Fact]
    public async Task PotatoAssessment_NeedsSeed_DropsStorageThatWasUnticked_AndComputesResults()
    {
        (PotatoGhg Ghg, bool Valid) changed = default;
        var drawer = Render<PotatoGhgDrawer>(p => p.Add(x => x.ProjectDesignReviewPlan, Pdrp().Result).Add(x => x.IsShow, true)
            .Add(x => x.OnChange, ((PotatoGhg PotatoGhg, bool Valid) e) => changed = e));
        await drawer.InvokeAsync(() => drawer.Instance.Prepare(null, "Back", "baseline"));
        IRenderedComponent<IComponent> cut = drawer;

        var data = drawer.FindComponent<PotatoView>().Instance.PotatoData;
        Assert.Equal("Potato", data.crop.type);
        // Fill sets no seed amount, so this save must fail on the seed rule; the message is
        // matched exactly as the app spells it.
        Fill(data.farm, data.crop, 20);
        await SaveAsync(cut);
        Assert.False(changed.Valid);
        Assert.Contains("seed amount value should be greated than 0.", Messages(cut));

        data.crop.seed_amount.Value = 2000;
        data.crop.seed_amount.Unit = "kg";
        // Ticking the storage check adds exactly one blank storage entry to the data.
        await cut.Find("#is_storage_editable_check").ChangeAsync(new() { Value = true });
        Assert.Single(data.storage);
        var markup = cut.Markup;
        // The markup must place the "CIPC applications" label, then the input's id, then "CIPC
        // dose", in that order.
        Assert.True(markup.IndexOf("CIPC applications") < markup.IndexOf("storage_cipc_application_input") && markup.IndexOf("storage_cipc_application_input") < markup.IndexOf("CIPC dose"));
        await SaveAsync(cut);
        // The blank storage entry added by the tick makes the save fail on its energy source.
        Assert.Contains("Store energy source is required.", Messages(cut));

        // Unticking must remove the storage entry from the saved data, not just hide it, so the
        // save passes and storage is empty.
        await cut.Find("#is_storage_editable_check").ChangeAsync(new() { Value = false });
        await SaveAsync(cut);
        Assert.True(changed.Valid);
        Assert.Empty(changed.Ghg.PotatoData.storage);
        Assert.Equal(2000, changed.Ghg.PotatoData.crop.seed_amount.Value);
        Assert.True(await ComputeAsync(cut, () => changed.Ghg.PotatoResult.summary, () => changed.Ghg.Status) > 0);
    }

    /// <summary>
    /// Builds a closed rectangle 0.01° wide and 0.008° tall. It starts at (lon, lat), runs east,
    /// south and west, and ends by repeating the first position, as a GeoJSON ring requires.
    /// Position takes longitude first.
    /// </summary>
    private static ProjectAreaField Field(string id, double lon, double lat) => new()
    {
        Id = id,
        Name = id,
        Boundaries = { new ProjectAreaFieldBoundaries { Boundaries = new Polygon(new[] { new Position(lon, lat), new Position(lon + 0.01, lat), new Position(lon + 0.01, lat - 0.008), new Position(lon, lat - 0.008), new Position(lon, lat) }) } }
    };

    [Fact]
    public async Task SoilLookup_SetsTheFarmPositionAndSoilFromTheTickedField_AndRefusesFieldsOfDifferentSoils()
    {
        var pdrp = await Pdrp();
        var farm = new FarmFormModel();
        var cut = Render<GeneralView>(p => p.Add(x => x.Farm, farm).Add(x => x.ProjectDesignReviewPlan, pdrp).Add(x => x.GHGType, "Crop"));
        // The farm country is expected to be filled from the plan as soon as the view renders.
        Assert.Equal("United States", farm.country);

        await cut.Find("[zaldetor-id=is_selected_0_check]").ChangeAsync(new() { Value = true });
        // The soil lookup runs after the tick, so the test waits up to 10 seconds for the farm to
        // be updated.
        cut.WaitForAssertion(() => Assert.Equal("High Activity Clay Soils", farm.soil_characteristics), TimeSpan.FromSeconds(10));
        Assert.Equal(42.036, farm.latitude.Value, 3);
        Assert.Equal(-93.625, farm.longitude.Value, 3);

        // The two fields sit on different continents and are expected to have different soils.
        var apart = new ProjectDesignReviewPlan { Id = "apart", ProjectArea = { Fields = { Field("iowa", -93.63, 42.04), Field("perak", 101.08, 4.6) } } };
        var other = new FarmFormModel();
        var fields = new List<GhgField>();
        // GhgFields is passed in so the test can count the fields the view adds on each tick.
        cut = Render<GeneralView>(p => p.Add(x => x.Farm, other).Add(x => x.ProjectDesignReviewPlan, apart).Add(x => x.GhgFields, fields));
        await cut.Find("[zaldetor-id=is_selected_0_check]").ChangeAsync(new() { Value = true });
        cut.WaitForAssertion(() => Assert.NotEmpty(other.soil_characteristics), TimeSpan.FromSeconds(10));
        await cut.Find("[zaldetor-id=is_selected_1_check]").ChangeAsync(new() { Value = true });
        // The second field is refused through a snackbar message.
        cut.WaitForAssertion(() => Assert.Contains("do not have a matching soil characteristics", Services.GetRequiredService<ISnackbar>().ShownSnackbars.Single().Message), TimeSpan.FromSeconds(10));
        // Both ticked fields end up in the list even though the second field's soil did not match.
        Assert.Equal(2, fields.Count);
        // The position stays at the first rectangle's centre: -93.63 + 0.01/2 = -93.625 and 42.04
        // - 0.008/2 = 42.036.
        Assert.Equal(42.036, other.latitude.Value, 3);
    }

    [Fact]
    public void YearSelects_PickAThreeYearBaselineFromEitherEnd_AndTheProjectYear()
    {
        int[] baseline = null;
        var cut = Render<BaselineGhgYearSelect>(p => p.Add(x => x.IsEditable, true).Add(x => x.BaselineYears, new[] { 2020, 2021, 2022 })
            .Add(x => x.OnBaselineYearsChange, (int[] y) => baseline = y));
        // Opens the indexed select, clicks the matching item in the provider, then waits until no
        // popover is open so the next pick starts from a closed list.
        void Pick(IRenderedComponent<IComponent> select, int index, string year)
        {
            select.FindComponents<MudSelect<int>>()[index].Find("div.mud-select-input").Click();
            popovers.WaitForElements(".mud-popover-open .mud-list-item").First(i => i.TextContent.Trim() == year).Click();
            popovers.WaitForAssertion(() => Assert.Empty(popovers.FindAll(".mud-popover-open")));
        }

        // Picking the start year fills in the next two years: 2015 gives 2015, 2016 and 2017.
        Pick(cut, 0, "2015");
        Assert.Equal(new[] { 2015, 2016, 2017 }, baseline);
        // Picking the end year fills in the two years before it: 2019 gives 2017, 2018 and 2019.
        Pick(cut, 1, "2019");
        Assert.Equal(new[] { 2017, 2018, 2019 }, baseline);

        int project = 0;
        var projectSelect = Render<ProjectGhgYearSelect>(p => p.Add(x => x.IsEditable, true).Add(x => x.OnProjectYearChange, (int y) => project = y));
        Pick(projectSelect, 0, "2018");
        Assert.Equal(2018, project);
    }

    [Fact]
    public async Task CropRules_BoundTheHarvestYear_AndCheckWasteWaterOnlyWhenTicked()
    {
        var data = new CropDataFormModel();
        Fill(data.farm, data.crop, 5);
        // The validator is run directly, without rendering, to check the rules in isolation.
        var validator = new CropDataFormModel.CropDataValidator();
        Assert.True((await validator.ValidateAsync(data)).IsValid);

        // Next year is beyond the bound. The expected message is built from the current UTC year,
        // so the test does not depend on when it runs.
        data.crop.harvesting_year = DateTime.UtcNow.Year + 1;
        Assert.Contains((await validator.ValidateAsync(data)).Errors, e => e.ErrorMessage == $"Harvest year must be less than or equal to {DateTime.UtcNow.Year}.");
        data.crop.harvesting_year = 2024;

        // The waste water fields are checked only once this flag is ticked; without it, the same
        // data passed above.
        data.waste_water.isWasteWaterEmissions = true;
        var errors = (await validator.ValidateAsync(data)).Errors.Select(e => e.ErrorMessage).ToList();
        Assert.Contains("Oxygen demand type is required.", errors);
        Assert.Contains("Waste water volume is required.", errors);
    }
}
