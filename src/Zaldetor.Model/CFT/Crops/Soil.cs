/*
 * Soil described by int ids, plus a custom organic matter figure and how many years ago it was
 * measured.
 */
namespace Zaldetor.Model.CFT.Crops;

public class Soil
{
    public int texture_id { get; set; }
    public int organic_matter_id { get; set; }
    public int drainage_id { get; set; }
    public int ph_id { get; set; }
    public double organic_matter_custom { get; set; }
    public double custom_measured_years_ago { get; set; }
}
