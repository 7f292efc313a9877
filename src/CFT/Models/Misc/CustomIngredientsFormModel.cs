/*
 * Carries eight integer fields of a custom ingredient mix between the CustomIngredients entity and
 * a form. Each field is copied by name in both directions, with no validation or calculation.
 */
using Zaldetor.Model.CFT.Misc;

namespace Zaldetor.Web.UI.Commons.Client.CFT.Models.Misc;

public class CustomIngredientsFormModel
{
    /// <summary>
    /// All fields are int, so only whole numbers can be held and a fractional entry cannot be
    /// represented here.
    /// </summary>
    public int n_ammonia_percentage { get; set; }

    public int n_nitric_percentage { get; set; }

    public int n_urea_percentage { get; set; }

    public int p2o5_percentage { get; set; }

    public int p2o5_percentage_type_id { get; set; }

    public int k2o_percentage { get; set; }

    public int k2o_percentage_type_id { get; set; }

    /// <summary>
    /// Copied as given and not derived from the three n_ fields above, so its agreement with them
    /// depends on whatever sets it.
    /// </summary>
    public int n_total_percentage { get; set; }
    
    public CustomIngredientsFormModel()
    {
    }

    public CustomIngredientsFormModel(CustomIngredients customIngredients)
    {
        this.n_ammonia_percentage = customIngredients.n_ammonia_percentage;
        this.n_nitric_percentage = customIngredients.n_nitric_percentage;
        this.n_urea_percentage = customIngredients.n_urea_percentage;
        this.p2o5_percentage = customIngredients.p2o5_percentage;
        this.p2o5_percentage_type_id = customIngredients.p2o5_percentage_type_id;
        this.k2o_percentage = customIngredients.k2o_percentage;
        this.k2o_percentage_type_id = customIngredients.k2o_percentage_type_id;
        this.n_total_percentage = customIngredients.n_total_percentage;
    }

    /// <summary>
    /// Builds a new entity from the current field values; the type_id fields travel unchanged
    /// alongside their percentages.
    /// </summary>
    public CustomIngredients ToDbEntity()
    {
        return new CustomIngredients
        {
            n_ammonia_percentage = this.n_ammonia_percentage,
            n_nitric_percentage = this.n_nitric_percentage,
            n_urea_percentage = this.n_urea_percentage,
            p2o5_percentage = this.p2o5_percentage,
            p2o5_percentage_type_id = this.p2o5_percentage_type_id,
            k2o_percentage = this.k2o_percentage,
            k2o_percentage_type_id = this.k2o_percentage_type_id,
            n_total_percentage = this.n_total_percentage
        };
    }
}
