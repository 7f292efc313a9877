using Bunit;
using Bunit.TestDoubles;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.DependencyInjection;
using MudBlazor;
using MudBlazor.Services;
using Zaldetor.Model.CFT.Crops;
using Zaldetor.Model.Projects.PDRP;
using Zaldetor.Web.UI.Commons.Client.CFT.GHG.Crop;
using Zaldetor.Web.UI.Commons.Client.Commands;
using Zaldetor.Web.UI.Commons.Client.Extensions;
using Zaldetor.Web.UI.Commons.Client.Shared.CreditClaims.GHG;

namespace Zaldetor.Web.UI.Commons.Client.Tests;

/// <summary>Job 23: baseline and project GHG quantification per commodity, through GHGCalculationsDrawer and each drawer to the saved PDRP.</summary>
[Collection("api")]
public class GhgQuantificationTests : BunitContext, IAsyncLifetime
{
    private readonly ApiFixture api;

    public GhgQuantificationTests(ApiFixture api)
    {
        this.api = api;
        JSInterop.Mode = JSRuntimeMode.Loose;
        Services.AddMudServices();
        Services.AddServices(api.Configuration);
    }

    public Task InitializeAsync()
    {
        Render<MudPopoverProvider>();
        return Task.CompletedTask;
    }

    Task IAsyncLifetime.DisposeAsync() => base.DisposeAsync().AsTask();

    private async Task<ProjectDesignReviewPlan> Load(string id) => (await api.Send(new GetPdrpByIdRequestCommand { PdrpId = id })).Data.Pdrp;

    private async Task<ProjectDesignReviewPlan> NewPdrp()
    {
        var pdrp = await Load("pdrp-1");
        pdrp.Id = Guid.NewGuid().ToString();
        await api.Send(new CreatePdrpRequestCommand { Pdrp = pdrp });
        return await Load(pdrp.Id);
    }

    [Fact]
    public async Task Explore()
    {
        var pdrp = await NewPdrp();
        var nav = Services.GetRequiredService<NavigationManager>();
        nav.NavigateTo($"ghg-quantification/{pdrp.Id}/baseline/crop/create");
        var drawer = Render<GHGCalculationsDrawer>(p => p.Add(x => x.Open, true));
        await drawer.InvokeAsync(() => drawer.Instance.PrepareAsync(pdrp, "PDRP / GHG Calculations", "claim-1", null, "baseline/crop"));
        System.IO.File.WriteAllText("/tmp/x/markup.html", drawer.Markup);
        var view = drawer.FindComponent<CropView>().Instance;
        Fill(view.CropData.farm, view.CropData.crop, 40);
        await drawer.Find("[zaldetor-id=save_btn]").ClickAsync(new());
        var stored = (await Load(pdrp.Id)).BaselineGhgQuantification.Crop;
        Assert.Single(stored.Year1);
    }

    private static void Fill(CFT.Models.Misc.FarmFormModel farm, CFT.Models.Crops.CropFormModel crop, double hectares)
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
}
