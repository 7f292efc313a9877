/*
 * Drives the PDRP review page and the FCRU claim drawer through bUnit against the shared API
 * fixture, checking rendered markup, file downloads and values stored on the server. The
 * constructor builds a rendering context from the fixture for each test and renders a popover host
 * in it. The claim test needs that host for its confirmation button, and DisposeAsync releases the
 * context. Downloads are detected only from the JS interop calls the context records, so no file
 * is written.
 */
using Bunit;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;
using Xunit;
using Zaldetor.Web.UI.Commons.Client.Commands;
using Zaldetor.Web.UI.Commons.Client.Shared.CreditClaims;
using Zaldetor.Web.UI.Commons.Client.Shared.CreditClaims.Project;
using Zaldetor.Web.UI.Commons.Client.Shared.Projects;

namespace Zaldetor.Web.UI.Commons.Client.Tests;

/// <summary>The PDRP review page and the FCRU claim form that hosts it, against the stub server's seeded FCRU claim.</summary>
[Collection("api")]
public class PdrpReviewTests : IAsyncDisposable
{
    /// <summary>
    /// Shared server client, passed to the context factory and also called directly to seed or read
    /// back data.
    /// </summary>
    private readonly ApiFixture api;
    private readonly BunitContext ctx;
    /// <summary>
    /// Popover host rendered beside the components; the claim's "Yes" confirmation is found in its
    /// markup, not in the drawer's.
    /// </summary>
    private readonly IRenderedComponent<MudPopoverProvider> popovers;

    public PdrpReviewTests(ApiFixture api)
    {
        this.api = api;
        ctx = ReviewContext.Create(api);
        popovers = ctx.Render<MudPopoverProvider>();
    }

    public ValueTask DisposeAsync() => ctx.DisposeAsync();

    /// <summary>
    /// True when any recorded call to the partitioned byte-array download function had this file
    /// name as its first argument; the order and number of downloads are not checked.
    /// </summary>
    private bool Downloaded(string name) =>
        ctx.JSInterop.Invocations.Any(i => i.Identifier == "_blazorDowloadFileByteArrayPartitioned" && (string)i.Arguments[0] == name);

    [Fact]
    public async Task PdrpReview_ShowsThePlanAndOpensItsPinMeasurementAndCertificateDrawers()
    {
        var page = ctx.Render<ProjectPDRPDetailsView>();
        // Only the plan id is given; the other PrepareAsync arguments stay empty, so no drawer is
        // asked for at preparation.
        await page.InvokeAsync(() => page.Instance.PrepareAsync("pdrp-3", "", "", "", ""));
        Assert.Contains("Prairie Wind Ranch", page.Markup);
        Assert.Contains("PRJ-0003", page.Markup);
        Assert.Contains("1450 Ridge Road, Nevada, Iowa, 50201, United States", page.Markup);

        await page.Button("DOWNLOAD PROJECT DESIGN AND REVIEW PLAN").ClickAsync(new MouseEventArgs());
        await page.Button("Download Requested Records").ClickAsync(new MouseEventArgs());
        await page.Button("download data quality management documents").ClickAsync(new MouseEventArgs());
        Assert.True(Downloaded("Project Design and Review Plan Prairie Wind Regenerative Grazing.pdf"));
        Assert.True(Downloaded("Managing data quality and Uncertainty.zip"));
        Assert.True(Downloaded("data-quality-management.pdf"));

        await page.Button("View Project Description Supporting Documents").ClickAsync(new MouseEventArgs());
        Assert.Contains("Project Description - Supporting Documents", page.Markup);
        Assert.Contains("50 hectare", page.Markup);
        await page.Button("DOWNLOAD PROJECT OWNER GOVERNMENT ID").ClickAsync(new MouseEventArgs());
        Assert.True(Downloaded("Prairie Wind Ranch - Project Owner Government Id.pdf"));

        await page.Button("View Maps and Results").ClickAsync(new MouseEventArgs());
        Assert.Contains("Prairie Wind Ranch V2.1 / Measurements", page.Markup);
        await page.Button("Export KML").ClickAsync(new MouseEventArgs());
        // The KML export may go through either the byte-array or the base64 download function, so
        // a recorded call to either one passes.
        Assert.True(Downloaded("measurement-3.kml") || ctx.JSInterop.Invocations.Any(i => i.Identifier == "_blazorDowloadFileBase64String" && (string)i.Arguments[0] == "measurement-3.kml"));

        await page.Button("View MINS calibration schedule").ClickAsync(new MouseEventArgs());
        Assert.Contains("MC-0007", page.Markup);

        await page.Button("View GHG Calculations").ClickAsync(new MouseEventArgs());
        // Retried until the baseline text appears, since it can arrive on a later render than the
        // click's.
        page.WaitForAssertion(() => Assert.Contains("Baseline: 0 GHG", page.Markup));
    }

    [Fact]
    public async Task PdrpReview_PreparedWithAForm_OpensThatGhgDrawer()
    {
        var page = ctx.Render<ProjectPDRPDetailsView>();
        // A form path as the second argument opens that GHG form's drawer as soon as the page is
        // prepared, with no click.
        await page.InvokeAsync(() => page.Instance.PrepareAsync("pdrp-3", "baseline/crop", "", "", ""));
        Assert.Contains("Prairie Wind Ranch V2.1 / GHG Calculations", page.Markup);
        // The GHG calculations drawer and, over it, the baseline crop drawer.
        page.WaitForAssertion(() => Assert.Equal(2, page.FindAll(".mud-drawer--open").Count));
    }

    [Fact]
    public async Task PdrpReview_LeavesTheSkeletonForAPlanWithoutUnits_AnUnknownPlan_AndAPinDrawerPreparedTwice()
    {
        // Copies the seeded plan under a fresh id with an empty units list and stores it, so the
        // page is prepared with a plan that has no measurement units.
        var pdrp = (await api.Send(new GetPdrpByIdRequestCommand { PdrpId = "pdrp-3" })).Data.Pdrp;
        pdrp.Id = Guid.NewGuid().ToString();
        pdrp.MeasurementMinsUnits = new();
        await api.Send(new CreatePdrpRequestCommand { Pdrp = pdrp });
        var page = ctx.Render<ProjectPDRPDetailsView>();
        await page.InvokeAsync(() => page.Instance.PrepareAsync(pdrp.Id, "", "", "", ""));
        Assert.Contains("1450 Ridge Road, Nevada, Iowa, 50201, United States", page.Markup);

        // After an id the server does not know, the address from the plan prepared before must
        // still be in the markup.
        await page.InvokeAsync(() => page.Instance.PrepareAsync("no-such-pdrp", "", "", "", ""));
        page.Render();
        Assert.Contains("1450 Ridge Road, Nevada, Iowa, 50201, United States", page.Markup);

        var pin = ctx.Render<ProjectDetailsPINDrawer>(p => p.Add(x => x.Open, true));
        // Preparing the same drawer twice must leave content and no skeleton after each
        // preparation.
        foreach (var _ in new[] { 1, 2 })
        {
            await pin.InvokeAsync(() => pin.Instance.PrepareAsync("pdrp-3"));
            Assert.Contains("Prairie Wind Ranch", pin.Markup);
            Assert.Empty(pin.FindComponents<MudSkeleton>());
        }
    }

    [Fact]
    public async Task FcruClaim_ListsItsThreadsAndScores_OpensThemAndIsVerified()
    {
        var drawer = ctx.Render<FCRUEditDrawer>(p => p.Add(x => x.Open, true));
        // Both claim and period ids are needed; the communication rows arrive after loading, hence
        // the wait.
        await drawer.InvokeAsync(() => drawer.Instance.PrepareAsync("claim-3", "period-3"));
        drawer.WaitForAssertion(() => Assert.Contains("COM-0003", drawer.Markup));
        Assert.Contains("Canola", drawer.Markup);
        Assert.Contains("PRJ-0003", drawer.Markup);

        // Clicking the communication's row shows its message text.
        await drawer.FindAll("tr").First(r => r.TextContent.Contains("COM-0003")).ClickAsync(new MouseEventArgs());
        Assert.Contains("Uploaded with the data quality records.", drawer.Markup);

        await drawer.Button("New communication").ClickAsync(new MouseEventArgs());
        Assert.Contains("Add New Communication", drawer.Markup);

        await drawer.Button("VERIFY CLAIM").ClickAsync(new MouseEventArgs());
        // VERIFY CLAIM asks for confirmation in a popover; the status is then read back from the
        // server rather than from the markup.
        await popovers.Button("Yes").ClickAsync(new MouseEventArgs());
        Assert.Equal("Verified", (await api.Send(new GetCreditClaimRequstCommand { Id = "claim-3", ProjectPeriodId = "period-3" })).Data.CreditClaim.Status);
    }
}
