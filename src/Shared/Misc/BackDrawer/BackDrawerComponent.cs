/*
 * Renders a header strip for a drawer as a MudAlert without its severity icon: a clickable back
 * arrow and a bold title on the left, and the alert's close icon. Clicking the arrow raises OnBack
 * and clicking the close icon raises OnClose, both with no arguments, so the parent decides what
 * going back or closing means. The outer div takes Class, whose default supplies padding, so a
 * parent can replace that padding. The title is also turned into a zaldetor-id attribute on the
 * back button so the element can be found by that value.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

using MudBlazor;

using Zaldetor.CosmosDB.Extensions;

namespace Zaldetor.Web.UI.Commons.Client.Shared.Misc.BackDrawer
{
    /// <summary>
    /// Component that represents a back drawer with a title, close button, and back button.
    /// </summary>
    public class BackDrawerComponent : ComponentBase
    {
        /// <summary>
        /// Gets or sets the event callback for closing the back drawer.
        /// </summary>
        [Parameter]
        public EventCallback OnClose { get; set; }

        /// <summary>
        /// Gets or sets the event callback for going back in the back drawer.
        /// </summary>
        [Parameter]
        public EventCallback OnBack { get; set; }

        /// <summary>
        /// Gets or sets the title of the back drawer.
        /// </summary>
        [Parameter]
        public string Title { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets the CSS class for the back drawer.
        /// </summary>
        [Parameter]
        public string Class { get; set; } = "pt-2 pr-4 pl-4";

        /// <summary>
        /// MudIcon accepts a full SVG string as well as path data. The viewBox starts at y = -3,
        /// which draws the arrow 3 units lower in its 24x24 box. It is a public field, not a
        /// parameter, so a parent cannot set it as an attribute.
        /// </summary>
        public string BackIcon = @"<svg width=""24"" height=""24"" viewBox=""0 -3 24 24"" fill=""none"" xmlns=""http://www.w3.org/2000/svg""><path d=""M5.21634 7.33317L13.333 7.33318L13.333 8.66651L5.21634 8.66651L8.94967 12.3998L7.99967 13.3332L2.66634 7.99984L7.99968 2.66651L8.94968 3.59984L5.21634 7.33317Z"" fill=""#3D5265""/></svg>";

        /// <summary>
        /// A 20x20 SVG passed to MudAlert as its close icon, drawn as an X inside a ring in the
        /// same color as the back arrow.
        /// </summary>
        public string CloseIcon = @"<svg width=""20"" height=""20"" viewBox=""0 0 20 20"" fill=""none"" xmlns=""http://www.w3.org/2000/svg""><path d=""M10.0003 1.66667C5.40782 1.66667 1.66699 5.4075 1.66699 10C1.66699 14.5925 5.40782 18.3333 10.0003 18.3333C14.5928 18.3333 18.3337 14.5925 18.3337 10C18.3337 5.4075 14.5928 1.66667 10.0003 1.66667ZM10.0003 3.33334C13.6921 3.33334 16.667 6.30824 16.667 10C16.667 13.6918 13.6921 16.6667 10.0003 16.6667C6.30856 16.6667 3.33366 13.6918 3.33366 10C3.33366 6.30824 6.30856 3.33334 10.0003 3.33334ZM7.25618 6.07748L6.0778 7.25586L8.82194 10L6.0778 12.7441L7.25618 13.9225L10.0003 11.1784L12.7445 13.9225L13.9229 12.7441L11.1787 10L13.9229 7.25586L12.7445 6.07748L10.0003 8.82162L7.25618 6.07748Z"" fill=""#3D5265""/></svg>";

        /// <inheritdoc/>
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.OpenElement(0, "div");
            __builder.AddAttribute(1, "class", Class);
            __builder.OpenComponent<MudAlert>(2);
            __builder.AddAttribute(3, "Class", "mud-alert-bg-color align-center custom-alert-back mb-3 w-100 h-50");
            __builder.AddAttribute(4, "NoIcon", true);
            __builder.AddAttribute(5, "Severity", Severity.Error);
            __builder.AddAttribute(6, "CloseIcon", CloseIcon);
            __builder.AddAttribute(7, "ShowCloseIcon", true);
            // The MudAlert argument is ignored. If the parent binds no OnClose handler,
            // InvokeAsync on the default EventCallback completes and does nothing.
            __builder.AddAttribute(8, "CloseIconClicked", EventCallback.Factory.Create<MudAlert>(this, _ => OnClose.InvokeAsync()));
            __builder.AddAttribute(9, "ChildContent", (RenderFragment)(__builder2 =>
            {
                __builder2.OpenElement(10, "div");
                __builder2.AddAttribute(11, "class", "d-flex flex-row align-center");
                __builder2.OpenElement(12, "div");
                // The id depends only on Title, so two drawers with the same title render the same
                // zaldetor-id.
                __builder2.AddAttribute(13, "zaldetor-id", StringExtensions.ConvertToLowerSnakeCase(Title, true));
                __builder2.AddAttribute(14, "class", "c-pointer");
                // Only the icon's wrapper div takes clicks and the pointer cursor; clicking the
                // title text does nothing.
                __builder2.AddAttribute(15, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, _ => OnBack.InvokeAsync()));
                __builder2.OpenComponent<MudIcon>(16);
                __builder2.AddAttribute(17, "Icon", BackIcon);
                __builder2.AddAttribute(18, "Color", Color.Dark);
                __builder2.CloseComponent();
                __builder2.CloseElement();
                // Whitespace carried over from the markup; the browser collapses it to one space
                // between the arrow and the title.
                __builder2.AddMarkupContent(19, "\r\n            ");
                __builder2.OpenComponent<MudText>(20);
                __builder2.AddAttribute(21, "Class", "d-flex align-center");
                __builder2.AddAttribute(22, "Style", "font-family: Open Sans; font-size: 12px; font-weight: 400; line-height: 16.34px; text-align: left; justify-content: center;");
                __builder2.AddAttribute(23, "ChildContent", (RenderFragment)(__builder3 =>
                {
                    __builder3.OpenElement(24, "b");
                    // AddContent HTML-encodes Title, so markup in a title appears as literal text.
                    __builder3.AddContent(25, Title);
                    __builder3.CloseElement();
                }

                ));
                __builder2.CloseComponent();
                __builder2.CloseElement();
            }

            ));
            __builder.CloseComponent();
            __builder.CloseElement();
        }
    }
}
