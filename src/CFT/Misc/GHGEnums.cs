/*
 * Six commodity kinds, from crop yield to livestock, as plain enum values.
 */
namespace Zaldetor.Web.UI.Commons.Client.CFT.Misc;

public enum GHGEnums
{
    CropYield,
    Rice,
    Potato,
    Beef,
    Dairy,
    Livestock
}
