using System.Text.RegularExpressions;
using Zaldetor.Model.Projects.PDRP;
using Zaldetor.Web.UI.Auditor.Client.Shared.GHG;
using Zaldetor.Web.UI.Commons.Client.Shared.CreditClaims.GHG.Crop;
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
    private static readonly Regex Section = new("(baseline|project)/?(?:other)?(crop|rice|potato|beef|dairy|livestock)", RegexOptions.IgnoreCase);

    private readonly Dictionary<string, bool> open = new()
    {
        ["baseline/crop"] = false, ["project/crop"] = false, ["baseline/rice"] = false, ["project/rice"] = false,
        ["baseline/potato"] = false, ["project/potato"] = false,
    };

    private string BaseUri = string.Empty;
    private GHGBaselineCropDrawer baselineCrop;
    private GHGProjectCropDrawer projectCrop;
    private GHGBaselineRiceDrawer baselineRice;
    private GHGProjectRiceDrawer projectRice;
    private GHGBaselinePotatoDrawer baselinePotato;
    private GHGProjectPotatoDrawer projectPotato;

    public void Prepare(ProjectDesignReviewPlan projectDesignReviewPlan, string claimId, string ghgId, string form)
    {
        _ = PrepareAsync(projectDesignReviewPlan, "GHG Calculations", claimId, ghgId, form);
    }

    public async Task PrepareAsync(ProjectDesignReviewPlan projectDesignReviewPlan, string title, string claimId, string ghgId, string form)
    {
        ProjectDesignReviewPlan = projectDesignReviewPlan;
        BackTitle = title;
        ClaimId = claimId;

        var path = "/" + NavigationManager.ToBaseRelativePath(NavigationManager.Uri).Split('?', '#')[0].TrimEnd('/');
        var match = Section.Match(form ?? string.Empty);
        var section = match.Success ? $"{match.Groups[1].Value}/{match.Groups[2].Value}".ToLowerInvariant() : null;
        var at = section == null ? -1 : path.IndexOf("/" + section, StringComparison.OrdinalIgnoreCase);
        BaseUri = at < 0 ? path : path[..at];
        StateHasChanged();

        if (section != null)
        {
            await OpenAsync(section, ghgId);
        }
    }

    private IEnumerable<(string Name, string Commodity, (string Kind, int Count, double Annual)[] Sections)> Commodities()
    {
        var baseline = ProjectDesignReviewPlan.BaselineGhgQuantification;
        var project = ProjectDesignReviewPlan.ProjectGhgQuantification;
        yield return ("Crop", "crop", new[]
        {
            ("baseline", baseline.Crop.AverageGhg.Count + baseline.Crop.Year1.Count + baseline.Crop.Year2.Count + baseline.Crop.Year3.Count, baseline.Crop.AnnualEmissions()),
            ("project", project.Crop.Ghg.Count, project.Crop.AverageAnnualEmissions()),
        });
        yield return ("Rice", "rice", new[]
        {
            ("baseline", baseline.Rice.AverageGhg.Count + baseline.Rice.Year1.Count + baseline.Rice.Year2.Count + baseline.Rice.Year3.Count, baseline.Rice.AnnualEmissions()),
            ("project", project.Rice.Ghg.Count, project.Rice.AverageAnnualEmissions()),
        });
        yield return ("Potato", "potato", new[]
        {
            ("baseline", baseline.Potato.AverageGhg.Count + baseline.Potato.Year1.Count + baseline.Potato.Year2.Count + baseline.Potato.Year3.Count, baseline.Potato.AnnualEmissions()),
            ("project", project.Potato.Ghg.Count, project.Potato.AverageAnnualEmissions()),
        });
    }

    private async Task OpenAsync(string section, string ghgId)
    {
        open[section] = true;
        StateHasChanged();
        var title = $"{BackTitle} / {char.ToUpper(section[0])}{section[1..].Replace("/", " ")}";
        await (section switch
        {
            "baseline/crop" => baselineCrop.PrepareAsync(ProjectDesignReviewPlan, title, ClaimId, ghgId, BaseUri),
            "project/crop" => projectCrop.PrepareAsync(ProjectDesignReviewPlan, title, ClaimId, ghgId, BaseUri),
            "baseline/rice" => baselineRice.PrepareAsync(ProjectDesignReviewPlan, title, ClaimId, ghgId, BaseUri),
            "project/rice" => projectRice.PrepareAsync(ProjectDesignReviewPlan, title, ClaimId, ghgId, BaseUri),
            "baseline/potato" => baselinePotato.PrepareAsync(ProjectDesignReviewPlan, title, ClaimId, ghgId, BaseUri),
            "project/potato" => projectPotato.PrepareAsync(ProjectDesignReviewPlan, title, ClaimId, ghgId, BaseUri),
            _ => Task.CompletedTask,
        });
    }

    private async Task CloseAsync()
    {
        await OnCloseDrawer(false, BaseUri);
        await OnCloseDrawerEvent.InvokeAsync();
    }
}
