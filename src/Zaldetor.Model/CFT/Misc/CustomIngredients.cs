/*
 * Fertiliser ingredient shares held as whole-number ints, so fractions cannot be stored. The P2O5
 * and K2O shares each also carry an int type id.
 */
namespace Zaldetor.Model.CFT.Misc;

public class CustomIngredients
{
    public int n_ammonia_percentage { get; set; }
    public int n_nitric_percentage { get; set; }
    public int n_urea_percentage { get; set; }
    public int p2o5_percentage { get; set; }
    public int p2o5_percentage_type_id { get; set; }
    public int k2o_percentage { get; set; }
    public int k2o_percentage_type_id { get; set; }
    public int n_total_percentage { get; set; }
}
