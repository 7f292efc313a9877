/*
 * Combines modelled emissions for a ProjectDesignReviewPlan with measurement totals into one
 * predicted figure. CalculateBaseline and CalculateProject each add the first emissions_total
 * entry, parsed as an invariant-culture double, across the crop, potato, rice, dairy, beef and
 * other-livestock GHG lists. The project sums are divided by ProjectLength, while the baseline
 * either sums the AverageGhg lists or averages three yearly lists. CalculateTotalMeasured adds
 * Total30cm over every measurement result and scales the sum by 44/12. The two CalculatePrediction
 * overloads combine these values: one uses measured project data, and the other derives it as 0.08
 * of the baseline measurement.
 */
using System.Globalization;
using Zaldetor.Model.CFT.Beefs;
using Zaldetor.Model.CFT.Crops;
using Zaldetor.Model.CFT.Dairys;
using Zaldetor.Model.CFT.Misc;
using Zaldetor.Model.CFT.Potatos;
using Zaldetor.Model.CFT.Rices;
using Zaldetor.Model.Measurements;
using Zaldetor.Model.Projects;


using Zaldetor.Model.Projects.PDRP;


using System.Collections.Generic;
using System.Linq;
using Zaldetor.Model.CFT.OtherLivestock;

namespace Zaldetor.Web.UI.Commons.Client.Computations;
public class ResultsCalculator
{
  /// <summary>
  /// This overload applies when both baseline and project measurements exist. Example: baseline
  /// 100, project 80 and ProjectLength 5 give projectGHG (80 - 100) * 5 = -100. Measured totals of
  /// 200 and 150 then return 200 - 150 - (-100) = 150.
  /// </summary>
  public static double CalculatePrediction(ProjectDesignReviewPlan pdrp, List<Measurement>? baselineMeasurements, List<Measurement>? projectMeasurements)
  {
    double baselineGHG = ResultsCalculator.CalculateBaseline(pdrp);
    // The difference is taken before scaling. A project below baseline therefore gives a negative
    // projectGHG, which the final subtraction turns into an addition.
    double projectGHG = ((ResultsCalculator.CalculateProject(pdrp) - baselineGHG) * (double)pdrp.ProjectTimeline.ProjectLength);
    // Both lists go through CalculateTotalMeasured, which throws on null, so null is not a valid
    // input despite the nullable parameter types.
    double totalMeasuredBaseline = CalculateTotalMeasured(baselineMeasurements);
    double totalMeasuredProject = CalculateTotalMeasured(projectMeasurements);

    return (totalMeasuredProject - totalMeasuredBaseline - projectGHG);
  }

  /// <summary>
  /// This overload handles baseline measurements only, assuming a project measurement of 0.08 times
  /// the measured baseline. The result simplifies to baseline - project - 0.84 * measured.
  /// </summary>
  public static double CalculatePrediction(ProjectDesignReviewPlan pdrp, List<Measurement>? baselineMeasurements)
  {
    double baselineGHG = ResultsCalculator.CalculateBaseline(pdrp);
    double projectGHG = ResultsCalculator.CalculateProject(pdrp);
    double totalMeasuredBaseline = CalculateTotalMeasured(baselineMeasurements);
    double withDefaultProjectMeasured = totalMeasuredBaseline * 0.08;
    // Each modelled total is reduced by its own measurement before they are compared, which is
    // where the 0.84 factor comes from.
    baselineGHG -= totalMeasuredBaseline;
    projectGHG -= withDefaultProjectMeasured;

    // Example: baseline 100, project 80 and measured 50 give w = 4, baselineGHG 50 and projectGHG
    // 76. The result is 4 - (76 - 50) = -22, which matches 100 - 80 - 0.84 * 50.
    return withDefaultProjectMeasured - (projectGHG - baselineGHG);
  }

  /// <summary>
  /// An empty list returns zero. A null list throws when the foreach starts, because the ! only
  /// silences the compiler warning.
  /// </summary>
  private static double CalculateTotalMeasured(List<Measurement>? measurements)
  {
    double sum = 0;
    foreach (var meas in measurements!)
    {
      // Each measurement adds the Total30cm of all its results, so a measurement with no results
      // adds zero.
      sum += meas.Results.Sum(x => x.Total30cm);
    }
    // The summed value is multiplied by 44/12; for example, a sum of 3 becomes 11.
    return sum * 44.0 / 12.0;
  }

  /// <summary>
  /// Adds the first emissions_total value of every project GHG entry, divides each category sum by
  /// ProjectLength, and adds the six quotients. Each summary must be a GhgResults with at least one
  /// emissions_total string, or the cast, index or parse throws.
  /// </summary>
  private static double CalculateProject(ProjectDesignReviewPlan pdrp)
  {
    double crop = 0;
    foreach (CropGhg crop3 in pdrp.ProjectGhgQuantification!.Crop.Ghg)
      crop += double.Parse((crop3.CropResult!.summary as GhgResults)!.emissions_total[0], CultureInfo.InvariantCulture);
    // Example: crop entries of 12.5 and 7.5 with a ProjectLength of 4 give 20 / 4 = 5. A
    // ProjectLength of zero does not throw here, because the double division yields infinity or
    // NaN.
    double crop2 = crop / pdrp.ProjectTimeline.ProjectLength;
    double potato = 0;
    foreach (PotatoGhg potato3 in pdrp.ProjectGhgQuantification!.Potato.Ghg)
      potato += double.Parse((potato3.PotatoResult!.summary as GhgResults)!.emissions_total[0], CultureInfo.InvariantCulture);
    double potato2 = potato / pdrp.ProjectTimeline.ProjectLength;
    double riceSum = 0;
    foreach (RiceGhg rice in pdrp.ProjectGhgQuantification.Rice.Ghg)
      riceSum += double.Parse((rice.RiceResult!.summary as GhgResults)!.emissions_total[0], CultureInfo.InvariantCulture);
    double rice2 = riceSum / pdrp.ProjectTimeline.ProjectLength;
    double dairySum = 0;
    foreach (DairyGhg dairy in pdrp.ProjectGhgQuantification!.Dairy.Ghg)
      dairySum += double.Parse((dairy.DairyResult!.summary as GhgResults)!.emissions_total[0], CultureInfo.InvariantCulture);
    double dairy2 = dairySum / pdrp.ProjectTimeline.ProjectLength;
    double beefSum = 0;
    foreach (BeefGhg beef in pdrp.ProjectGhgQuantification!.Beef.Ghg)
      beefSum += double.Parse((beef.BeefResult!.summary as GhgResults)!.emissions_total[0], CultureInfo.InvariantCulture);

    double beef2 = beefSum / pdrp.ProjectTimeline.ProjectLength;


    double otherLivestockSum = 0;
    foreach (OtherLivestockGhg otherLivestock in pdrp.ProjectGhgQuantification!.OtherLivestock.Ghg)
      otherLivestockSum += double.Parse((otherLivestock.OtherLivestockResult!.summary as GhgResults)!.emissions_total[0], CultureInfo.InvariantCulture);
    double otherLivestock2 = otherLivestockSum / pdrp.ProjectTimeline.ProjectLength;
    return crop2 + potato2 + rice2 + dairy2 + beef2 + otherLivestock2;
  }

  /// <summary>
  /// Unlike CalculateProject, there is no division by ProjectLength here. Each category is either
  /// the plain sum of its AverageGhg list or the mean of its three yearly lists.
  /// </summary>
  private static double CalculateBaseline(ProjectDesignReviewPlan pdrp)
  {
    double crop = 0;
    // UseAverage is read per category, so one plan can mix averaged and yearly categories.
    if (pdrp.BaselineGhgQuantification!.Crop.UseAverage)
    {
      foreach (CropGhg crop4 in pdrp.BaselineGhgQuantification.Crop.AverageGhg!)
        crop += double.Parse((crop4.CropResult!.summary as GhgResults)!.emissions_total[0], CultureInfo.InvariantCulture);
    }
    else
    {
      // In this branch all three year lists must be non-null, and in the other branch AverageGhg
      // must be non-null. The ! operators do not guard against null.
      foreach (CropGhg crop5 in pdrp.BaselineGhgQuantification.Crop.Year1!)
        crop += double.Parse((crop5.CropResult!.summary as GhgResults)!.emissions_total[0], CultureInfo.InvariantCulture);
      foreach (CropGhg crop6 in pdrp.BaselineGhgQuantification.Crop.Year2!)
        crop += double.Parse((crop6.CropResult!.summary as GhgResults)!.emissions_total[0], CultureInfo.InvariantCulture);
      foreach (CropGhg crop7 in pdrp.BaselineGhgQuantification.Crop.Year3!)
        crop += double.Parse((crop7.CropResult!.summary as GhgResults)!.emissions_total[0], CultureInfo.InvariantCulture);
      // The sum is always divided by 3, whatever the list sizes. Years summing to 30, 36 and 24
      // give 90 / 3 = 30, while 30, 36 and an empty Year3 give 66 / 3 = 22.
      crop /= 3.0;
    }
    double rice = 0;
    // Rice, potato, dairy, beef and other livestock repeat the crop pattern, each with its own
    // UseAverage flag and division by 3.
    if (pdrp.BaselineGhgQuantification!.Rice.UseAverage)
    {
      foreach (RiceGhg rice2 in pdrp.BaselineGhgQuantification.Rice.AverageGhg!)
        rice += double.Parse((rice2.RiceResult!.summary as GhgResults)!.emissions_total[0], CultureInfo.InvariantCulture);
    }
    else
    {
      foreach (RiceGhg rice2 in pdrp.BaselineGhgQuantification.Rice.Year1!)
        rice += double.Parse((rice2.RiceResult!.summary as GhgResults)!.emissions_total[0], CultureInfo.InvariantCulture);
      foreach (RiceGhg rice2 in pdrp.BaselineGhgQuantification.Rice.Year2!)
        rice += double.Parse((rice2.RiceResult!.summary as GhgResults)!.emissions_total[0], CultureInfo.InvariantCulture);
      foreach (RiceGhg rice2 in pdrp.BaselineGhgQuantification.Rice.Year3!)
        rice += double.Parse((rice2.RiceResult!.summary as GhgResults)!.emissions_total[0], CultureInfo.InvariantCulture);
      rice /= 3.0;
    }
    double potato = 0;
    if (pdrp.BaselineGhgQuantification!.Potato.UseAverage)
    {
      foreach (PotatoGhg potato2 in pdrp.BaselineGhgQuantification.Potato.AverageGhg!)
        potato += double.Parse((potato2.PotatoResult!.summary as GhgResults)!.emissions_total[0], CultureInfo.InvariantCulture);
    }
    else
    {
      foreach (PotatoGhg potato2 in pdrp.BaselineGhgQuantification.Potato.Year1!)
        potato += double.Parse((potato2.PotatoResult!.summary as GhgResults)!.emissions_total[0], CultureInfo.InvariantCulture);
      foreach (PotatoGhg potato2 in pdrp.BaselineGhgQuantification.Potato.Year2!)
        potato += double.Parse((potato2.PotatoResult!.summary as GhgResults)!.emissions_total[0], CultureInfo.InvariantCulture);
      foreach (PotatoGhg potato2 in pdrp.BaselineGhgQuantification.Potato.Year3!)
        potato += double.Parse((potato2.PotatoResult!.summary as GhgResults)!.emissions_total[0], CultureInfo.InvariantCulture);
      potato /= 3.0;
    }
    double dairy = 0;
    if (pdrp.BaselineGhgQuantification!.Dairy.UseAverage)
    {
      foreach (DairyGhg dairy2 in pdrp.BaselineGhgQuantification.Dairy.AverageGhg!)
        dairy += double.Parse((dairy2.DairyResult!.summary as GhgResults)!.emissions_total[0], CultureInfo.InvariantCulture);
    }
    else
    {
      foreach (DairyGhg dairy2 in pdrp.BaselineGhgQuantification.Dairy.Year1!)
        dairy += double.Parse((dairy2.DairyResult!.summary as GhgResults)!.emissions_total[0], CultureInfo.InvariantCulture);
      foreach (DairyGhg dairy2 in pdrp.BaselineGhgQuantification.Dairy.Year2!)
        dairy += double.Parse((dairy2.DairyResult!.summary as GhgResults)!.emissions_total[0], CultureInfo.InvariantCulture);
      foreach (DairyGhg dairy2 in pdrp.BaselineGhgQuantification.Dairy.Year3!)
        dairy += double.Parse((dairy2.DairyResult!.summary as GhgResults)!.emissions_total[0], CultureInfo.InvariantCulture);
      dairy /= 3.0;
    }
    double beef = 0;
    if (pdrp.BaselineGhgQuantification!.Beef.UseAverage)
    {
      foreach (BeefGhg beef2 in pdrp.BaselineGhgQuantification.Beef.AverageGhg!)
        beef += double.Parse((beef2.BeefResult!.summary as GhgResults)!.emissions_total[0], CultureInfo.InvariantCulture);
    }
    else
    {
      foreach (BeefGhg beef2 in pdrp.BaselineGhgQuantification.Beef.Year1!)
        beef += double.Parse((beef2.BeefResult!.summary as GhgResults)!.emissions_total[0], CultureInfo.InvariantCulture);
      foreach (BeefGhg beef2 in pdrp.BaselineGhgQuantification.Beef.Year2!)
        beef += double.Parse((beef2.BeefResult!.summary as GhgResults)!.emissions_total[0], CultureInfo.InvariantCulture);
      foreach (BeefGhg beef2 in pdrp.BaselineGhgQuantification.Beef.Year3!)
        beef += double.Parse((beef2.BeefResult!.summary as GhgResults)!.emissions_total[0], CultureInfo.InvariantCulture);
      beef /= 3.0;
    }
    double otherLivestock = 0;
    if (pdrp.BaselineGhgQuantification!.OtherLivestock.UseAverage)
    {
      foreach (OtherLivestockGhg otherLivestock2 in pdrp.BaselineGhgQuantification.OtherLivestock.AverageGhg!)
        otherLivestock += double.Parse((otherLivestock2.OtherLivestockResult!.summary as GhgResults)!.emissions_total[0], CultureInfo.InvariantCulture);
    }
    else
    {
      foreach (OtherLivestockGhg otherLivestock2 in pdrp.BaselineGhgQuantification.OtherLivestock.Year1!)
        otherLivestock += double.Parse((otherLivestock2.OtherLivestockResult!.summary as GhgResults)!.emissions_total[0], CultureInfo.InvariantCulture);
      foreach (OtherLivestockGhg otherLivestock2 in pdrp.BaselineGhgQuantification.OtherLivestock.Year2!)
        otherLivestock += double.Parse((otherLivestock2.OtherLivestockResult!.summary as GhgResults)!.emissions_total[0], CultureInfo.InvariantCulture);
      foreach (OtherLivestockGhg otherLivestock2 in pdrp.BaselineGhgQuantification.OtherLivestock.Year3!)
        otherLivestock += double.Parse((otherLivestock2.OtherLivestockResult!.summary as GhgResults)!.emissions_total[0], CultureInfo.InvariantCulture);
      otherLivestock /= 3.0;
    }
    return crop + potato + rice + dairy + beef + otherLivestock;
  }
}
