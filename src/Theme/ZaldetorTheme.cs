/*
 * Defines the application's colors as static hex strings and assembles them into one MudTheme with
 * a light palette and typography overrides. Static fields initialize in textual order, and Theme
 * reads the color fields declared above it. A color moved below Theme would still be null when the
 * palette is built.
 */
using MudBlazor;

namespace Zaldetor.Web.UI.Commons.Client.Theme;

public class ZaldetorTheme
{
    /// <summary>
    /// Colors are mutable public static fields. Reassigning one after Theme is built does not
    /// change the palette, which already holds the earlier string.
    /// </summary>
    public static string Primary = "#00A17E";

    public static string Secondary = "#3D5265";

    public static string Red = "#C0504E";

    public static string Dark = "#14110F";

    public static string White = "#FFFFFF";

    public static string Black = "#0A0A0A";

    /// <summary>
    /// Holds the same value as Secondary, just as LightGreen holds the same value as Primary, so
    /// each pair renders identically.
    /// </summary>
    public static string DarkGreen = "#3D5265";

    public static string LightGreen = "#00A17E";

    public static string Yellow = "#EEAD1A";

    public static string Orange = "#E4834E";

    /// <summary>
    /// In eight-digit hex, the last two digits are the alpha channel, so this is Orange at partial
    /// opacity.
    /// </summary>
    public static string SemiOrange = "#E4834EAA";

    public static string Blue = "#0098D0";

    /// <summary>
    /// Primary and Red with an alpha suffix appended.
    /// </summary>
    public static string LightTransparent = "#00A17E33";

    public static string DangerTransparent = "#C0504E33";

    /// <summary>
    /// Only the light palette is set: text uses Secondary, and contrast text on Primary and
    /// Secondary fills is White. Success reuses LightGreen, which equals Primary. Heading line
    /// heights are unitless multiples of font size, so H3 at 48px with 3.5 gives 168px lines.
    /// </summary>
    public static MudTheme Theme = new MudTheme()
    {
        PaletteLight = new PaletteLight()
        {
            Primary = Primary,
            Secondary = Secondary,
            Dark = Dark,
            Error = Red,
            TextPrimary = Secondary,
            PrimaryContrastText = White,
            SecondaryContrastText = White,
            Tertiary = Yellow,
            TertiaryContrastText = Black,
            Background = White,
            Surface = White,
            Success = LightGreen,
            Info = Blue,
            Warning = Orange,
            Black = Black,
            White = White
        },
        Typography = new Typography()
        {
            Default = new Default()
            {
                FontFamily = new string[] { "Open Sans", "Helvetica", "Arial", "sans-serif" }
            }, 
            H3 = new H3()
            {
                FontSize = "48px",
                FontWeight = 400,
                LineHeight = 3.5,
            },
            H4 = new H4()
            {
                FontSize = "34px",
                FontWeight = 400,
                LineHeight = 2.25,
            },
            H5 = new H5()
            {
                FontSize = "24px",
                FontWeight = 400,
                LineHeight = 1.5,
            },
            Subtitle1 = new Subtitle1()
            {
                FontSize = "16px",
                FontWeight = 400,
                LineHeight = 1.5,
            },
            Subtitle2 = new Subtitle2()
            {
                FontSize = "14px",
                FontWeight = 500,
                LineHeight = 1.5,
            },
            Button = new Button()
            {
                LineHeight = 1.25,
                LetterSpacing = "0.078em",
            },
        },
    };
}
