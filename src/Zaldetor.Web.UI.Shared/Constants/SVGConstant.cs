/*
 * Maps two display names to MudBlazor outlined Material icon strings.
 */
using MudBlazor;

namespace Zaldetor.Web.UI.Shared.Constants;

public static class SVGConstant
{
    public const string CO2e = Icons.Material.Outlined.Cloud;
    public const string GrowingArea = Icons.Material.Outlined.Landscape;
}
