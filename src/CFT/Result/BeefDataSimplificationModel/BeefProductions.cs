/*
 * Production system and reporting period for the beef data. Start and end are each split into a
 * time string and a month number, and only the end carries its own year alongside reporting_year.
 */
using Newtonsoft.Json;

namespace Zaldetor.Web.UI.Commons.Client.CFT.Result.BeefDataSimplificationModel;

public class BeefProductions
{
    [JsonProperty(PropertyName = "production_system")]
    public int production_system { get; set; }
    [JsonProperty(PropertyName = "reporting_year")]
    public int reporting_year { get; set; }
    /// <summary>
    /// Has no initialiser, like the other non-nullable strings here, so it stays null on a new
    /// instance.
    /// </summary>
    [JsonProperty(PropertyName = "date_start_time")]
    public string date_start_time { get; set; }
    [JsonProperty(PropertyName = "date_start_month")]
    public int date_start_month { get; set; }
    [JsonProperty(PropertyName = "date_end_time")]
    public string date_end_time { get; set; }
    [JsonProperty(PropertyName = "date_end_month")]
    public int date_end_month { get; set; }
    [JsonProperty(PropertyName = "date_end_year")]
    public int date_end_year { get; set; }
    [JsonProperty(PropertyName = "name")]
    public string name { get; set; }
    [JsonProperty(PropertyName = "product_dry")]
    public BeefCommon product_dry { get; set; } = new BeefCommon();
    /// <summary>
    /// new() on a bool yields false, so is_organic starts false.
    /// </summary>
    [JsonProperty(PropertyName = "is_organic")]
    public bool is_organic { get; set; } = new();
}
