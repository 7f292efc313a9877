/*
 * Builds the list of carbon intensity score rows for a project design review plan form. The
 * constructor first copies every saved score into CIS. It then appends a blank row, named only by
 * product, for each crop type and for potato, rice, beef and milk. A row is added only when the
 * plan has both baseline and project greenhouse-gas data for that product and no row with that
 * name exists yet. Because saved scores are loaded first, a product that already has a score keeps
 * its saved row instead of gaining a placeholder. The nested validator exposes a callback that
 * runs FluentValidation on one named property.
 */
using Zaldetor.Model.Models.Projects.PDRP;
using Zaldetor.Model.Projects.PDRP;
using FluentValidation;

namespace Zaldetor.Web.UI.Commons.Client.Forms.Projects.PDRP.Model;

/// <summary>
/// Form model whose only state is the CIS row list, filled by the plan-based constructor.
/// </summary>
public class CarbonIntensityScoreFormModel
{
    /// <summary>
    /// The constructor adds a generated row only when no row already has that ProductName;
    /// duplicates already present in the saved scores are kept as given.
    /// </summary>
    public List<CarbonIntensityScoreItemFormModel> CIS { get; set; } = new();

    public CarbonIntensityScoreFormModel()
    {
    }

    /// <summary>
    /// The plan's baseline and project sections for Crop, Potato, Rice, Beef and Dairy, their
    /// lists, and each crop entry's CropData.crop are read without null checks, so all of them must
    /// be set before calling.
    /// </summary>
    public CarbonIntensityScoreFormModel(ProjectDesignReviewPlan projectDesignReviewPlan,
        List<CarbonIntensityScore> carbonIntensityScores)
    {
        // Saved scores go in first so the name checks below see them and skip products that
        // already have a stored score.
        carbonIntensityScores.ForEach(x =>
        {
            this.CIS.Add(new CarbonIntensityScoreItemFormModel(x));
        });

        // Crops
        if (projectDesignReviewPlan.BaselineGhgQuantification.Crop.UseAverage)
        {
            // In average mode a crop qualifies only if it is in the baseline average list and
            // among the project crop types. Example: saved rows [Wheat], baseline average [Wheat,
            // Corn, ""], project [Corn, Barley] adds only Corn. Wheat already exists, the empty
            // type is skipped, and Barley has no baseline entry.
            if (projectDesignReviewPlan.BaselineGhgQuantification.Crop.AverageGhg.Count > 0 && projectDesignReviewPlan.ProjectGhgQuantification.Crop.Ghg.Count > 0)
            {
                foreach (var averageGhgs in projectDesignReviewPlan.BaselineGhgQuantification.Crop.AverageGhg)
                {
                    // Null or empty crop types never produce a row.
                    if (!string.IsNullOrEmpty(averageGhgs.CropData.crop.type))
                    {
                        // Matching uses exact, case-sensitive string equality, so "corn" and
                        // "Corn" count as different crops.
                        if (projectDesignReviewPlan.ProjectGhgQuantification.Crop.Ghg.Select(x => x.CropData.crop.type).Contains(averageGhgs.CropData.crop.type))
                        {
                            // Checked against the growing CIS, so a crop listed twice in the
                            // baseline is added only once.
                            if (!this.CIS.Select(x => x.ProductName).Contains(averageGhgs.CropData.crop.type))
                            {
                                this.CIS.Add(new CarbonIntensityScoreItemFormModel(averageGhgs.CropData.crop.type));
                            }
                        }
                    }
                }
            }
        }
        else
        {
            // Year 1
            if (projectDesignReviewPlan.BaselineGhgQuantification.Crop.Year1.Count > 0 && projectDesignReviewPlan.ProjectGhgQuantification.Crop.Ghg.Count > 0)
            {
                // Only the first baseline year with entries is used: Year1, else Year2, else
                // Year3. If Year1 and Year3 both hold crops, the Year3 crops are never looked at.
                // When project crop data is empty, all three branches fail and no crop rows are
                // added.
                foreach (var year1Ghgs in projectDesignReviewPlan.BaselineGhgQuantification.Crop.Year1)
                {
                    if (!string.IsNullOrEmpty(year1Ghgs.CropData.crop.type))
                    {
                        if (projectDesignReviewPlan.ProjectGhgQuantification.Crop.Ghg.Select(x => x.CropData.crop.type).Contains(year1Ghgs.CropData.crop.type))
                        {
                            if (!this.CIS.Select(x => x.ProductName).Contains(year1Ghgs.CropData.crop.type))
                            {
                                this.CIS.Add(new CarbonIntensityScoreItemFormModel(year1Ghgs.CropData.crop.type));
                            }
                        }
                    }
                }
            }
            else if (projectDesignReviewPlan.BaselineGhgQuantification.Crop.Year2.Count > 0 && projectDesignReviewPlan.ProjectGhgQuantification.Crop.Ghg.Count > 0)
            {
                // Reached only when Year1 is empty or there is no project crop data; filtering is
                // the same as for Year1.
                foreach (var year2Ghgs in projectDesignReviewPlan.BaselineGhgQuantification.Crop.Year2)
                {
                    if (!string.IsNullOrEmpty(year2Ghgs.CropData.crop.type))
                    {
                        if (projectDesignReviewPlan.ProjectGhgQuantification.Crop.Ghg.Select(x => x.CropData.crop.type).Contains(year2Ghgs.CropData.crop.type))
                        {
                            if (!this.CIS.Select(x => x.ProductName).Contains(year2Ghgs.CropData.crop.type))
                            {
                                this.CIS.Add(new CarbonIntensityScoreItemFormModel(year2Ghgs.CropData.crop.type));
                            }
                        }
                    }
                }
            }
            // Year 3
            else if (projectDesignReviewPlan.BaselineGhgQuantification.Crop.Year3.Count > 0 && projectDesignReviewPlan.ProjectGhgQuantification.Crop.Ghg.Count > 0)
            {
                // Last fallback; if Year3 is empty too, no crop rows are generated.
                foreach (var year3Ghgs in projectDesignReviewPlan.BaselineGhgQuantification.Crop.Year3)
                {
                    if (!string.IsNullOrEmpty(year3Ghgs.CropData.crop.type))
                    {
                        if (projectDesignReviewPlan.ProjectGhgQuantification.Crop.Ghg.Select(x => x.CropData.crop.type).Contains(year3Ghgs.CropData.crop.type))
                        {
                            if (!this.CIS.Select(x => x.ProductName).Contains(year3Ghgs.CropData.crop.type))
                            {
                                this.CIS.Add(new CarbonIntensityScoreItemFormModel(year3Ghgs.CropData.crop.type));
                            }
                        }
                    }
                }
            }
        }

        //Potato
        if (!this.CIS.Any(x => x.ProductName == "Potato"))
        {
            // Potato, rice, beef and milk are single products. One row with a fixed name is added
            // when both the chosen baseline source (the average, or the first non-empty year) and
            // the project list have entries. The outer name check prevents a second row when a
            // saved score or a crop entry already uses the name.
            if (projectDesignReviewPlan.BaselineGhgQuantification.Potato.UseAverage)
            {
                if (projectDesignReviewPlan.BaselineGhgQuantification.Potato.AverageGhg.Count > 0 && projectDesignReviewPlan.ProjectGhgQuantification.Potato.Ghg.Count > 0)
                {
                    this.CIS.Add(new CarbonIntensityScoreItemFormModel("Potato"));
                }
            }
            else
            {
                // Year 1
                if (projectDesignReviewPlan.BaselineGhgQuantification.Potato.Year1.Count > 0 && projectDesignReviewPlan.ProjectGhgQuantification.Potato.Ghg.Count > 0)
                {
                    // The year branches differ only in which baseline list they test. Each adds
                    // the same row, so whichever year matches first, the result is one Potato row.
                    this.CIS.Add(new CarbonIntensityScoreItemFormModel("Potato"));
                }
                else if (projectDesignReviewPlan.BaselineGhgQuantification.Potato.Year2.Count > 0 && projectDesignReviewPlan.ProjectGhgQuantification.Potato.Ghg.Count > 0)
                {
                        this.CIS.Add(new CarbonIntensityScoreItemFormModel("Potato"));
                }
                else if (projectDesignReviewPlan.BaselineGhgQuantification.Potato.Year3.Count > 0 && projectDesignReviewPlan.ProjectGhgQuantification.Potato.Ghg.Count > 0)
                {
                        this.CIS.Add(new CarbonIntensityScoreItemFormModel("Potato"));
                }
            }
        }

        //Rice
        if (!this.CIS.Any(x => x.ProductName == "Rice"))
        {
            // Same rule as for potato, keyed on the name "Rice".
            if (projectDesignReviewPlan.BaselineGhgQuantification.Rice.UseAverage)
            {
                if (projectDesignReviewPlan.BaselineGhgQuantification.Rice.AverageGhg.Count > 0 && projectDesignReviewPlan.ProjectGhgQuantification.Rice.Ghg.Count > 0)
                {
                    this.CIS.Add(new CarbonIntensityScoreItemFormModel("Rice"));
                }
            }
            else
            {
                // Year 1
                if (projectDesignReviewPlan.BaselineGhgQuantification.Rice.Year1.Count > 0 && projectDesignReviewPlan.ProjectGhgQuantification.Rice.Ghg.Count > 0)
                {
                        this.CIS.Add(new CarbonIntensityScoreItemFormModel("Rice"));
                }
                else if (projectDesignReviewPlan.BaselineGhgQuantification.Rice.Year2.Count > 0 && projectDesignReviewPlan.ProjectGhgQuantification.Rice.Ghg.Count > 0)
                {
                        this.CIS.Add(new CarbonIntensityScoreItemFormModel("Rice"));
                }
                else if (projectDesignReviewPlan.BaselineGhgQuantification.Rice.Year3.Count > 0 && projectDesignReviewPlan.ProjectGhgQuantification.Rice.Ghg.Count > 0)
                {
                        this.CIS.Add(new CarbonIntensityScoreItemFormModel("Rice"));
                }
            }
        }

        //Beef
        if (!this.CIS.Any(x => x.ProductName == "Beef"))
        {
            // Same rule again, keyed on "Beef" and the plan's Beef sections.
            if (projectDesignReviewPlan.BaselineGhgQuantification.Beef.UseAverage)
            {
                if (projectDesignReviewPlan.BaselineGhgQuantification.Beef.AverageGhg.Count > 0 && projectDesignReviewPlan.ProjectGhgQuantification.Beef.Ghg.Count > 0)
                {
                    this.CIS.Add(new CarbonIntensityScoreItemFormModel("Beef"));
                }
            }
            else
            {
                // Year 1
                if (projectDesignReviewPlan.BaselineGhgQuantification.Beef.Year1.Count > 0 && projectDesignReviewPlan.ProjectGhgQuantification.Beef.Ghg.Count > 0)
                {
                        this.CIS.Add(new CarbonIntensityScoreItemFormModel("Beef"));
                }
                else if (projectDesignReviewPlan.BaselineGhgQuantification.Beef.Year2.Count > 0 && projectDesignReviewPlan.ProjectGhgQuantification.Beef.Ghg.Count > 0)
                {
                        this.CIS.Add(new CarbonIntensityScoreItemFormModel("Beef"));
                }
                else if (projectDesignReviewPlan.BaselineGhgQuantification.Beef.Year3.Count > 0 && projectDesignReviewPlan.ProjectGhgQuantification.Beef.Ghg.Count > 0)
                {
                        this.CIS.Add(new CarbonIntensityScoreItemFormModel("Beef"));
                }
            }
        }

        //Milk
        if (!this.CIS.Any(x => x.ProductName == "Milk"))
        {
            // The row is named "Milk", but its data comes from the Dairy sections of the plan.
            if (projectDesignReviewPlan.BaselineGhgQuantification.Dairy.UseAverage)
            {
                if (projectDesignReviewPlan.BaselineGhgQuantification.Dairy.AverageGhg.Count > 0 && projectDesignReviewPlan.ProjectGhgQuantification.Dairy.Ghg.Count > 0)
                {
                    this.CIS.Add(new CarbonIntensityScoreItemFormModel("Milk"));
                }
            }
            else
            {
                // Year 1
                if (projectDesignReviewPlan.BaselineGhgQuantification.Dairy.Year1.Count > 0 && projectDesignReviewPlan.ProjectGhgQuantification.Dairy.Ghg.Count > 0)
                {
                        this.CIS.Add(new CarbonIntensityScoreItemFormModel("Milk"));
                }
                else if (projectDesignReviewPlan.BaselineGhgQuantification.Dairy.Year2.Count > 0 && projectDesignReviewPlan.ProjectGhgQuantification.Dairy.Ghg.Count > 0)
                {
                        this.CIS.Add(new CarbonIntensityScoreItemFormModel("Milk"));
                }
                else if (projectDesignReviewPlan.BaselineGhgQuantification.Dairy.Year3.Count > 0 && projectDesignReviewPlan.ProjectGhgQuantification.Dairy.Ghg.Count > 0)
                {
                         this.CIS.Add(new CarbonIntensityScoreItemFormModel("Milk"));
                }
            }
        }
    }

    public CarbonIntensityScore ToDbEntity()
    {
        return new CarbonIntensityScore();
    }

    public static List<PDRPChangedProperty> GetChangerHistory(string formName, CarbonIntensityScoreFormModel newModel, Leakage oldModel)
    {
        return new List<PDRPChangedProperty>();
    }

    public class CarbonIntensityScoreFluentValidator : AbstractValidator<CarbonIntensityScoreFormModel>
    {
        public CarbonIntensityScoreFluentValidator()
        {

        }

        /// <summary>
        /// The callback takes the model as object plus a property name. It casts the model, so an
        /// object of any other type throws InvalidCastException. IncludeProperties limits
        /// validation to that one property.
        /// </summary>
        public Func<object, string, Task<IEnumerable<string>>> ValidateValue => async (model, propertyName) =>
        {
            var result = await ValidateAsync(ValidationContext<CarbonIntensityScoreFormModel>.CreateWithOptions((CarbonIntensityScoreFormModel)model,
                x => x.IncludeProperties(propertyName)));

            // A valid result maps to an empty array rather than null, so callers can iterate the
            // result directly.
            if (result.IsValid)
                return Array.Empty<string>();

            // Otherwise the callback returns the error message of each failure found for that
            // property.
            return result.Errors.Select(e => e.ErrorMessage);
        };
    }
}
