/*
 * Milk output of a dairy assessment: name, variety, reporting year, a date string, two month
 * numbers, end year, dry product quantity, fat and protein contents, and an int protein measure.
 */
using Zaldetor.Model.CFT.Misc;

namespace Zaldetor.Model.CFT.Dairys;

public class MilkProduction
{
    public string name { get; set; }
    public string variety { get; set; }
    public int reporting_year { get; set; }
    public string date_time { get; set; }
    public int date_month { get; set; }
    public int end_month { get; set; }
    public int end_year { get; set; }
    public Common product_dry { get; set; } = new();
    public double fat_content { get; set; }
    public double protein_content { get; set; }
    public int protein_measure { get; set; }
}
