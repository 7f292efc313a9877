/*
 * Renders a fixed "PM" pill badge: a rounded dark container holding a white two-part SVG glyph and
 * the letters PM. It has no parameters or state, so every instance renders the same markup. That
 * markup is emitted as one raw HTML block, which Blazor treats as a single frame instead of
 * diffing each element.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
namespace Zaldetor.Web.UI.Commons.Client.Shared.Misc
{
    /// <summary>
    /// Represents a badge component showing the PM label.
    /// </summary>
    public class PMBadgeComponent : ComponentBase
    {
        /// <summary>
        /// Renders the component tree.
        /// </summary>
        /// <param name="__builder">The render tree builder.</param>
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            // inline-flex keeps the badge on the line of the text before it, and margin-left sets
            // the 9px gap from that text. With a 17px height and 4px padding on each side, the
            // glyph and letters have about 9px of height.
            __builder.AddMarkupContent(0, "<div style=\"margin-left: 9px; height: 17px; display: inline-flex; padding: 4px; align-items: center; gap: 4px; flex-shrink: 0; border-radius: 20px; border: 1px solid #7F95A7; background: #3D5265;\"><div class=\"d-flex align-center\" style=\"gap: 4px;\"><svg xmlns=\"http://www.w3.org/2000/svg\" width=\"11\" height=\"12\" viewBox=\"0 0 11 12\" fill=\"none\"><path d=\"M7.55569 8.21154H10.6147L10.6163 3.50067C9.67096 1.68597 7.668 0.394013 5.30859 0.25V3.50136C6.58384 3.6883 7.55647 4.67146 7.55647 5.8568V8.21154H7.55569Z\" fill=\"white\"></path>\r\n            <path d=\"M0.00129998 8.49855V3.78878L4.42308 3.78809C3.36037 3.9757 2.5505 4.95878 2.5505 6.14332C2.5505 7.32786 3.36102 8.31093 4.42308 8.49855V11.7496C2.45755 11.6049 0.787769 10.3138 0 8.49924L0.00129998 8.49855Z\" fill=\"white\"></path></svg>\r\n        <p style=\"color: #FFF; font-size: 9px; font-style: normal; font-weight: 400; line-height: normal; margin: 0;\">PM</p></div></div>");
        }
    }
}
