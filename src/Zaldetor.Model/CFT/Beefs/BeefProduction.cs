/*
 * Production details of a beef assessment. Start and end are each given as a time string plus a
 * month number, with an end year and an organic flag. The dry product is a Common quantity.
 */
using Zaldetor.Model.CFT.Misc;

namespace Zaldetor.Model.CFT.Beefs;

public class BeefProduction
{
    public int production_system { get; set; }
    public int reporting_year { get; set; }
    public string date_start_time { get; set; }
    public int date_start_month { get; set; }
    public string date_end_time { get; set; }
    public int date_end_month { get; set; }
    public int date_end_year { get; set; }
    public string name { get; set; }
    public bool is_organic { get; set; }
    public Common product_dry { get; set; } = new();
}
