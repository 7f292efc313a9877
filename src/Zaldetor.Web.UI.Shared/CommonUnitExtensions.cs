using Zaldetor.Model.CFT.Misc;

namespace Zaldetor.Web.UI.Shared;

public static class CommonUnitExtensions
{
    /// <summary>A product amount in tonnes, or in litres when it is a volume; other units as given.</summary>
    public static double ConvertToLitresTonnes(this Common common) => common.Value * (common.Unit switch
    {
        "kg" => 0.001,
        "ton" => 0.90718474,
        "lb" => 0.00045359237,
        "gal" => 4.54609,
        "gal (US)" => 3.785411784,
        _ => 1
    });
}
