/*
 * Shows one full-width alert whose CSS class comes from Status and whose message comes from Status
 * together with IsEditable. The render tree nests a grid, an item, an alert and a text element,
 * each handing its child in through a ChildContent render fragment. Both helper methods are called
 * on every render, so a parent that changes either parameter sees the new text and styling on the
 * next render.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;
namespace Zaldetor.Web.UI.Commons.Client.Forms.Projects.InfoBoxes
{
    public class POSectionStatusInfoBox : ComponentBase
    {
        /// <summary>
        /// The empty default matches no case, so both helpers fall through to their default
        /// branches until a status is supplied.
        /// </summary>
        [Parameter]
        public string Status { get; set; } = string.Empty;
        /// <summary>
        /// An unset parameter counts as editable, which selects the submit-and-review messages.
        /// </summary>
        [Parameter]
        public bool IsEditable { get; set; } = true;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Sequence numbers 0 to 12 are constant and unique within this method, which lets
            // Blazor diff the nested fragments between renders, so new elements need fresh
            // numbers.
            builder.OpenComponent<MudGrid>(0);
            builder.AddAttribute(1, "ChildContent", (RenderFragment)(gridBuilder =>
            {
                gridBuilder.OpenComponent<MudItem>(2);
                // MudBlazor's grid has 12 columns, so the item spans the full width on large
                // screens.
                gridBuilder.AddAttribute(3, "lg", 12);
                gridBuilder.AddAttribute(4, "ChildContent", (RenderFragment)(itemBuilder =>
                {
                    itemBuilder.OpenComponent<MudAlert>(5);
                    itemBuilder.AddAttribute(6, "Class", GetEditInfoClass());
                    // Severity stays Error for every status, so the class from GetEditInfoClass is
                    // the only styling that varies.
                    itemBuilder.AddAttribute(7, "Severity", Severity.Error);
                    itemBuilder.AddAttribute(8, "ChildContent", (RenderFragment)(alertBuilder =>
                    {
                        alertBuilder.OpenComponent<MudText>(9);
                        alertBuilder.AddAttribute(10, "Class", "mb-1");
                        alertBuilder.AddAttribute(11, "ChildContent", (RenderFragment)(textBuilder =>
                        {
                            textBuilder.AddContent(12, GetProjectOwnerEditInfoText());
                        }));
                        alertBuilder.CloseComponent();
                    }));
                    itemBuilder.CloseComponent();
                }));
                gridBuilder.CloseComponent();
            }));
            builder.CloseComponent();
        }

        public string GetProjectOwnerEditInfoText()
        {
            // When not editable, the messages say that the Program Manager fills in this section
            // and the owner only approves.
            if(!IsEditable)
            {
                switch (Status)
                {
                    case "inProgress":
                        return "You cannot make changes in this section. This section is updated by your Program Manager based on your input in other sections.";

                    case "pending":
                        return "Your Program Manager has made changes to this section. Please, approve them by clicking the button in the bottom of this page, or contact your Program Manager if you need any changes to be done before approving this section.";

                    case "approved":
                        return "You have approved your Program Manager's changes to this section. You will be asked to approve it again if new changes are made by your Program Manager.";

                    // Reached for an empty or unknown Status; the match is exact and
                    // case-sensitive, so "InProgress" lands here.
                    default:
                        return "This section will be completed by your designated Program Manager. Your Program Manager will ask you to approve the changes once they have completed this section.";

                }
            } else
            {
                switch (Status)
                {
                    case "inProgress":
                        return "Please complete and submit this section to be reviewed by your Program Manager. If you have any questions about this section please contact your Program Manager.";

                    case "pending":
                        return "Your Program Manager is reviewing your latest submission to this section. You can submit updates in the meanwhile, if you need to.";

                    case "approved":
                        return "Your Program Manager has approved your latest submission to this section. You can submit updates, if you need to.";

                    default:
                        return "Please, complete and submit this section to be reviewed by your Program Manager. If you have any qestions about this section, please, contact your Program Manager.";

                }
            }
        }

        public string GetEditInfoClass()
        {
            // "pending" and any unmatched status share the same class, so they look alike and
            // differ only in their text.
            switch (Status)
            {
                case "inProgress":
                    return "mud-alert-bg-color-orange";

                case "pending":
                    return "mud-alert-custom-text";

                case "approved":
                    return "mud-alert-bg-color";

                default:
                    return "mud-alert-custom-text";
            }
        }
    }
}
