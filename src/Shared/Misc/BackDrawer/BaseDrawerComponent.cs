using Microsoft.AspNetCore.Components;

namespace Zaldetor.Web.UI.Commons.Client.Shared.Misc.BackDrawer
{
    /// <summary>
    /// Represents a base component for drawer functionality.
    /// </summary>
    public class BaseDrawerComponent : ComponentBase
    {
        /// <summary>
        /// Gets or sets the event callback for closing the drawer.
        /// </summary>
        [Parameter]
        public EventCallback OnCloseDrawerEvent { get; set; }

        /// <summary>
        /// Gets or sets the title shown for going back.
        /// </summary>
        public string BackTitle { get; set; } = string.Empty;
    }
}
