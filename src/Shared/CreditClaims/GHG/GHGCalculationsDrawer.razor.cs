/*
 * Prepare stores the plan, title and claim and computes BaseUri. If the form names a section, it
 * then calls OpenAsync, which prepares the matching drawer field and marks it open. That field
 * must already be set when OpenAsync runs. Commodities supplies the overview, one row per
 * commodity with baseline and project figures. CloseAsync passes BaseUri to OnCloseDrawer and then
 * raises OnCloseDrawerEvent.
 */
using System.Text.RegularExpressions;
using Zaldetor.Model.Projects.PDRP;
using Zaldetor.Web.UI.Auditor.Client.Shared.GHG;
using Zaldetor.Web.UI.Commons.Client.Shared.CreditClaims.GHG.Beef;
using Zaldetor.Web.UI.Commons.Client.Shared.CreditClaims.GHG.Crop;
using Zaldetor.Web.UI.Commons.Client.Shared.CreditClaims.GHG.Dairy;
using Zaldetor.Web.UI.Commons.Client.Shared.CreditClaims.GHG.Livestock;
using Zaldetor.Web.UI.Commons.Client.Shared.CreditClaims.GHG.Potato;
using Zaldetor.Web.UI.Commons.Client.Shared.CreditClaims.GHG.Rice;

namespace Zaldetor.Web.UI.Commons.Client.Shared.CreditClaims.GHG;

/// <summary>
/// Shows a plan's baseline and project GHG quantification by commodity and opens each commodity's
/// GHG{Baseline|Project}XDrawer. A form naming a quantification ("baseline/crop", "projectRiceQuantification", ...)
/// opens that drawer at once, with the given GHG; any other form (e.g. "pdrp") shows the overview.
/// The drawers' addresses are built on the current page's path.
/// </summary>
public partial class GHGCalculationsDrawer : BaseGHGComponent
{
    /// <summary>
    /// Captures the kind and the commodity, ignoring case, an optional slash and an optional
    /// "other", anywhere in the text. For example, "projectRiceQuantification" gives project/rice,
    /// and "baseline/otherlivestock" gives baseline/livestock.
    /// </summary>
    private static readonly Regex Section = new("(baseline|project)/?(?:other)?(crop|rice|potato|beef|dairy|livestock)", RegexOptions.IgnoreCase);

    /// <summary>
    /// The keys are the twelve lower-cased kind/commodity strings that the Section regex can yield.
    /// </summary>
    private readonly Dictionary<string, bool> open = new()
    {
        ["baseline/crop"] = false, ["project/crop"] = false, ["baseline/rice"] = false, ["project/rice"] = false,
        ["baseline/potato"] = false, ["project/potato"] = false, ["baseline/beef"] = false, ["project/beef"] = false,
        ["baseline/dairy"] = false, ["project/dairy"] = false, ["baseline/livestock"] = false, ["project/livestock"] = false,
    };

    /// <summary>
    /// The page path with any section segment removed; every drawer receives it, and CloseAsync
    /// passes it on.
    /// </summary>
    private string BaseUri = string.Empty;
    private GHGBaselineCropDrawer baselineCrop;
    private GHGProjectCropDrawer projectCrop;
    private GHGBaselineRiceDrawer baselineRice;
    private GHGProjectRiceDrawer projectRice;
    private GHGBaselinePotatoDrawer baselinePotato;
    private GHGProjectPotatoDrawer projectPotato;
    private GHGBaselineBeefDrawer baselineBeef;
    private GHGProjectBeefDrawer projectBeef;
    private GHGBaselineDairyDrawer baselineDairy;
    private GHGProjectDairyDrawer projectDairy;
    private GHGBaselineLivestockDrawer baselineLivestock;
    private GHGProjectLivestockDrawer projectLivestock;

    public void Prepare(ProjectDesignReviewPlan projectDesignReviewPlan, string claimId, string ghgId, string form)
    {
        // The task is discarded, so PrepareAsync's exceptions do not reach this caller. The title
        // is always "GHG Calculations".
        _ = PrepareAsync(projectDesignReviewPlan, "GHG Calculations", claimId, ghgId, form);
    }

    public async Task PrepareAsync(ProjectDesignReviewPlan projectDesignReviewPlan, string title, string claimId, string ghgId, string form)
    {
        ProjectDesignReviewPlan = projectDesignReviewPlan;
        BackTitle = title;
        ClaimId = claimId;

        // Query and fragment are dropped and trailing slashes trimmed. For example, the
        // base-relative "claims/7/baseline/crop/?x=1" becomes "/claims/7/baseline/crop".
        var path = "/" + NavigationManager.ToBaseRelativePath(NavigationManager.Uri).Split('?', '#')[0].TrimEnd('/');
        var match = Section.Match(form ?? string.Empty);
        var section = match.Success ? $"{match.Groups[1].Value}/{match.Groups[2].Value}".ToLowerInvariant() : null;
        // The cut is made at the first "/section" in the path, so the example with form
        // "baseline/crop" gives "/claims/7". A null form, no match, or a section missing from the
        // path keeps the whole path.
        var at = section == null ? -1 : path.IndexOf("/" + section, StringComparison.OrdinalIgnoreCase);
        BaseUri = at < 0 ? path : path[..at];
        StateHasChanged();

        if (section != null)
        {
            await OpenAsync(section, ghgId);
        }
    }

    /// <summary>
    /// The baseline count is the number of average entries when UseAverage is set; otherwise it
    /// counts entries across years 1 to 3, so 2, 3 and 1 give 6.
    /// </summary>
    private static (string Name, string Commodity, (string Kind, int Count, double Annual)[] Sections) Row(string name, string commodity,
        bool useAverage, IEnumerable<object> average, IEnumerable<object> years, double baselineAnnual, int projectCount, double projectAnnual)
        => (name, commodity, new[] { ("baseline", (useAverage ? average : years).Count(), baselineAnnual), ("project", projectCount, projectAnnual) });

    private IEnumerable<(string Name, string Commodity, (string Kind, int Count, double Annual)[] Sections)> Commodities()
    {
        var b = ProjectDesignReviewPlan.BaselineGhgQuantification;
        var p = ProjectDesignReviewPlan.ProjectGhgQuantification;
        yield return Row("Crop", "crop", b.Crop.UseAverage, b.Crop.AverageGhg, b.Crop.Year1.Concat(b.Crop.Year2).Concat(b.Crop.Year3), b.Crop.AnnualEmissions(), p.Crop.Ghg.Count, p.Crop.AverageAnnualEmissions());
        yield return Row("Rice", "rice", b.Rice.UseAverage, b.Rice.AverageGhg, b.Rice.Year1.Concat(b.Rice.Year2).Concat(b.Rice.Year3), b.Rice.AnnualEmissions(), p.Rice.Ghg.Count, p.Rice.AverageAnnualEmissions());
        yield return Row("Potato", "potato", b.Potato.UseAverage, b.Potato.AverageGhg, b.Potato.Year1.Concat(b.Potato.Year2).Concat(b.Potato.Year3), b.Potato.AnnualEmissions(), p.Potato.Ghg.Count, p.Potato.AverageAnnualEmissions());
        yield return Row("Beef", "beef", b.Beef.UseAverage, b.Beef.AverageGhg, b.Beef.Year1.Concat(b.Beef.Year2).Concat(b.Beef.Year3), b.Beef.AnnualEmissions(), p.Beef.Ghg.Count, p.Beef.AverageAnnualEmissions());
        yield return Row("Dairy", "dairy", b.Dairy.UseAverage, b.Dairy.AverageGhg, b.Dairy.Year1.Concat(b.Dairy.Year2).Concat(b.Dairy.Year3), b.Dairy.AnnualEmissions(), p.Dairy.Ghg.Count, p.Dairy.AverageAnnualEmissions());
        // Shown as "Other livestock" but keyed "livestock", matching the section names.
        yield return Row("Other livestock", "livestock", b.OtherLivestock.UseAverage, b.OtherLivestock.AverageGhg, b.OtherLivestock.Year1.Concat(b.OtherLivestock.Year2).Concat(b.OtherLivestock.Year3),
            b.OtherLivestock.AnnualEmissions(), p.OtherLivestock.Ghg.Count, p.OtherLivestock.AverageAnnualEmissions());
    }

    private async Task OpenAsync(string section, string ghgId)
    {
        // Capitalises the first letter and turns the slash into a space, so "baseline/crop" gives
        // "GHG Calculations / Baseline crop".
        var title = $"{BackTitle} / {char.ToUpper(section[0])}{section[1..].Replace("/", " ")}";
        // The two livestock drawers are prepared without the title; the other ten receive it.
        await (section switch
        {
            "baseline/crop" => baselineCrop.PrepareAsync(ProjectDesignReviewPlan, title, ClaimId, ghgId, BaseUri),
            "project/crop" => projectCrop.PrepareAsync(ProjectDesignReviewPlan, title, ClaimId, ghgId, BaseUri),
            "baseline/rice" => baselineRice.PrepareAsync(ProjectDesignReviewPlan, title, ClaimId, ghgId, BaseUri),
            "project/rice" => projectRice.PrepareAsync(ProjectDesignReviewPlan, title, ClaimId, ghgId, BaseUri),
            "baseline/potato" => baselinePotato.PrepareAsync(ProjectDesignReviewPlan, title, ClaimId, ghgId, BaseUri),
            "project/potato" => projectPotato.PrepareAsync(ProjectDesignReviewPlan, title, ClaimId, ghgId, BaseUri),
            "baseline/beef" => baselineBeef.PrepareAsync(ProjectDesignReviewPlan, title, ClaimId, ghgId, BaseUri),
            "project/beef" => projectBeef.PrepareAsync(ProjectDesignReviewPlan, title, ClaimId, ghgId, BaseUri),
            "baseline/dairy" => baselineDairy.PrepareAsync(ProjectDesignReviewPlan, title, ClaimId, ghgId, BaseUri),
            "project/dairy" => projectDairy.PrepareAsync(ProjectDesignReviewPlan, title, ClaimId, ghgId, BaseUri),
            "baseline/livestock" => baselineLivestock.PrepareAsync(ProjectDesignReviewPlan, ClaimId, ghgId, BaseUri),
            "project/livestock" => projectLivestock.PrepareAsync(ProjectDesignReviewPlan, ClaimId, ghgId, BaseUri),
            _ => Task.CompletedTask,
        });
        // The section is marked open only after its drawer's PrepareAsync has finished.
        open[section] = true;
        StateHasChanged();
    }

    private async Task CloseAsync()
    {
        await OnCloseDrawer(false, BaseUri);
        await OnCloseDrawerEvent.InvokeAsync();
    }
}
