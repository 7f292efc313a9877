/*
 * Renders an editable list of property-owner parties as a Blazor component whose markup is built
 * by hand with RenderTreeBuilder. The parent passes in a PropertyOwnerListFormModel. The component
 * changes that model's Parties list and Empty flag directly through the add button, the confirmed
 * delete and the empty checkbox. Per-panel UI state lives in two dictionaries keyed by panel
 * position: the render seeds them and the event handlers update them. Deleting takes two steps:
 * the delete button opens a confirmation popover through ToggleOpen, and only its Yes button calls
 * RemoveParty. Requests to download a governmental ID are passed up to the parent as the party's
 * GovernmentIdPath.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Zaldetor.Web.UI.Commons.Client.Extensions;
using Zaldetor.Web.UI.Commons.Client.Forms.Projects.PIN.Constants;
using Zaldetor.Web.UI.Commons.Client.Forms.Projects.PIN.Model;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;
using Zaldetor.CosmosDB.Extensions;

namespace Zaldetor.Web.UI.Commons.Client.Forms.Projects.PIN
{
    /// <summary>
    /// Keeps UI state by list position rather than by party object, so any change to the order of
    /// Parties must also keep isPanelExpanded and popoverKeys in step.
    /// </summary>
    public class PropertyOwnerListForm : ComponentBase
    {
        /// <summary>
        /// Receives a party's GovernmentIdPath when that party's form asks for a download; this
        /// component does no downloading itself.
        /// </summary>
        [Parameter]
        public EventCallback<string> OnDownloadGovernmentalId { get; set; }

        /// <summary>
        /// Supplies the title and description shown in the header above the list.
        /// </summary>
        [Parameter]
        public ProjectPartyLabel Label { get; set; } = new ProjectPartyLabel();

        /// <summary>
        /// Used both as the add button's text and as the source of the button's zaldetor-id
        /// attribute.
        /// </summary>
        [Parameter]
        public string AddButtonTitle { get; set; } = "";

        /// <summary>
        /// When false, the add and delete controls are not rendered, the empty checkbox is
        /// disabled, and each party form gets the same flag.
        /// </summary>
        [Parameter]
        public bool IsEditable { get; set; } = true;

        [Parameter]
        public string PartyName { get; set; } = "";

        /// <summary>
        /// The checkbox writes the model's Empty flag and the add and remove handlers change its
        /// Parties list in place, so the caller's object sees every change without a callback.
        /// </summary>
        [Parameter]
        public PropertyOwnerListFormModel PropertyOwnerListInput { get; set; } = new PropertyOwnerListFormModel();

        /// <summary>
        /// Set by the parent; the error text only shows when this is true, the list is not marked
        /// empty and it has zero parties.
        /// </summary>
        [Parameter]
        public bool ProjectPartiesError { get; set; }

        /// <summary>
        /// Shows the checkbox that lets the user mark the list as having no parties.
        /// </summary>
        [Parameter]
        public bool CanBeEmpty { get; set; }

        /// <summary>
        /// Label of the empty checkbox, and also quoted in the bold part of the empty-list error
        /// message.
        /// </summary>
        [Parameter]
        public string CanBeEmptyText { get; set; } = "Currently Not Applicable";

        [Parameter]
        public string Status { get; set; } = string.Empty;

        /// <summary>
        /// Position used by GetContactPhoneForParty and GetCodeForParty; it starts at 0 and only
        /// GetIndexForParty changes it.
        /// </summary>
        private int indexValue { get; set; }

        /// <summary>
        /// Party count after the latest add or remove: count plus one before an add, count minus
        /// one floored at zero on a remove.
        /// </summary>
        private int partyBlockCount { get; set; }

        /// <summary>
        /// Expanded flag per panel position; the render adds missing keys as false and
        /// ExpandedChanged overwrites them.
        /// </summary>
        private Dictionary<int, bool> isPanelExpanded = new Dictionary<int, bool>();

        /// <summary>
        /// Open flag of each panel's delete-confirmation popover, keyed by position; ToggleOpen
        /// closes the first open one before opening another.
        /// </summary>
        private Dictionary<int, bool> popoverKeys = new Dictionary<int, bool>();

        /// <summary>
        /// One validator instance serves every panel's MudForm.
        /// </summary>
        private ProjectPartyInformationFormModel.ProjectPartyInformationFluentValidator
        projectPartyValidator = new ProjectPartyInformationFormModel.ProjectPartyInformationFluentValidator();

        //Pop over related declaratoins
        private bool isOpenPopover = false;

        /// <summary>
        /// Set to true by RemoveParty when the removal leaves no parties, and reset to false by
        /// AddAddressForParty.
        /// </summary>
        private bool isRemoveButtonClicked { get; set; }

        /// <summary>
        /// Renders the header, the empty-list option, the add button and one expansion panel per party.
        /// </summary>
        /// <param name="builder">the render tree builder</param>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Sequence numbers are fixed literals tied to each call site, not running counters, so
            // Blazor's diff can match frames between renders. Calls inside the per-party loop
            // reuse the same numbers on every iteration.
            builder.OpenComponent<MudGrid>(0);
            builder.AddAttribute(1, "ChildContent", (RenderFragment)(grid =>
            {
                // Header row with the label title in bold, followed by the description as a
                // subtitle.
                grid.OpenComponent<MudItem>(2);
                grid.AddAttribute(3, "lg", 12);
                grid.AddAttribute(4, "ChildContent", (RenderFragment)(header =>
                {
                    header.OpenComponent<MudText>(5);
                    header.AddAttribute(6, "Typo", Typo.h5);
                    header.AddAttribute(7, "ChildContent", (RenderFragment)(title =>
                    {
                        title.OpenElement(8, "b");
                        title.AddContent(9, Label.Title);
                        title.CloseElement();
                    }));
                    header.CloseComponent();

                    header.OpenComponent<MudText>(11);
                    header.AddAttribute(12, "Typo", Typo.subtitle1);
                    header.AddAttribute(13, "Class", "mt-1");
                    header.AddAttribute(14, "ChildContent", (RenderFragment)(description =>
                    {
                        description.AddContent(15, Label.Description);
                    }));
                    header.CloseComponent();
                }));
                grid.CloseComponent();

                // The empty checkbox is only rendered when the parent allows an empty list, but
                // Empty is read further down whether or not it is shown.
                if (CanBeEmpty)
                {
                    grid.OpenComponent<MudItem>(16);
                    grid.AddAttribute(17, "lg", 12);
                    grid.AddAttribute(18, "ChildContent", (RenderFragment)(emptyItem =>
                    {
                        emptyItem.OpenComponent<MudCheckBox<bool>>(19);
                        emptyItem.AddAttribute(20, "zaldetor-id", "empty_check");
                        emptyItem.AddAttribute(21, "Class", "w-max-content");
                        emptyItem.AddAttribute(22, "Disabled", !IsEditable);
                        // The For expression points MudBlazor's field validation at the Empty
                        // property, so errors for that field attach to this checkbox.
                        emptyItem.AddAttribute(23, "For", (Expression<Func<bool>>)(() => PropertyOwnerListInput.Empty));
                        emptyItem.AddAttribute(24, "Color", Color.Primary);
                        emptyItem.AddAttribute(25, "Value", PropertyOwnerListInput.Empty);
                        // Value plus ValueChanged form a manual two-way binding. Because the
                        // callback is created with this component as receiver, the component
                        // re-renders afterwards, and that hides or shows the list section below.
                        emptyItem.AddAttribute(26, "ValueChanged", EventCallback.Factory.Create<bool>(this, value => PropertyOwnerListInput.Empty = value));
                        emptyItem.AddAttribute(27, "ChildContent", (RenderFragment)(label =>
                        {
                            label.AddContent(28, CanBeEmptyText);
                        }));
                        emptyItem.CloseComponent();
                    }));
                    grid.CloseComponent();
                }

                // Example: the error flag is true, Empty is false and Parties.Count is 0, so the
                // message asks the user to tick the CanBeEmptyText box. If any condition fails,
                // nothing is rendered here.
                if (ProjectPartiesError && !PropertyOwnerListInput.Empty && PropertyOwnerListInput.Parties.Count == 0)
                {
                    grid.OpenComponent<MudItem>(29);
                    grid.AddAttribute(30, "lg", 12);
                    grid.AddAttribute(31, "ChildContent", (RenderFragment)(errorItem =>
                    {
                        errorItem.OpenComponent<MudText>(32);
                        errorItem.AddAttribute(33, "Typo", Typo.subtitle2);
                        errorItem.AddAttribute(34, "Color", Color.Error);
                        errorItem.AddAttribute(35, "ChildContent", (RenderFragment)(message =>
                        {
                            message.AddContent(36, "The party list cannot be empty. If you do not have any parties yet, please, check the ");
                            message.OpenElement(37, "b");
                            message.AddContent(38, CanBeEmptyText);
                            message.CloseElement();
                            message.AddContent(39, " box.");
                        }));
                        errorItem.CloseComponent();
                    }));
                    grid.CloseComponent();
                }

                // While the list is marked empty, the add button and all panels are hidden, but
                // parties already in the model are not removed.
                if (!PropertyOwnerListInput.Empty)
                {
                    if (IsEditable)
                    {
                        grid.OpenComponent<MudItem>(40);
                        grid.AddAttribute(41, "lg", 12);
                        grid.AddAttribute(42, "Class", "justify-start");
                        grid.AddAttribute(43, "ChildContent", (RenderFragment)(addItem =>
                        {
                            addItem.OpenComponent<MudButton>(44);
                            // The identifying attribute is derived from the button title through
                            // ConvertToLowerSnakeCase, so changing AddButtonTitle also changes
                            // this attribute.
                            addItem.AddAttribute(45, "zaldetor-id", StringExtensions.ConvertToLowerSnakeCase(AddButtonTitle, true));
                            addItem.AddAttribute(46, "StartIcon", "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M19 13h-6v6h-2v-6H5v-2h6V5h2v6h6v2z\"/>");
                            addItem.AddAttribute(47, "Class", "mb-4");
                            // Clicking adds a blank party, expands only that party's panel and
                            // collapses all the others.
                            addItem.AddAttribute(48, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, AddAddressForParty));
                            addItem.AddAttribute(49, "Variant", Variant.Outlined);
                            addItem.AddAttribute(50, "Color", Color.Primary);
                            addItem.AddAttribute(51, "ChildContent", (RenderFragment)(buttonText =>
                            {
                                buttonText.AddContent(52, AddButtonTitle);
                            }));
                            addItem.CloseComponent();
                        }));
                        grid.CloseComponent();
                    }

                    // Guards against a null list before building the panels container; with zero
                    // parties no container is rendered.
                    if (PropertyOwnerListInput.Parties != null && PropertyOwnerListInput.Parties.Count > 0)
                    {
                        grid.OpenComponent<MudExpansionPanels>(53);
                        grid.AddAttribute(54, "ChildContent", (RenderFragment)(panels =>
                        {
                            for (int i = 0; i < PropertyOwnerListInput.Parties.Count; i++)
                            {
                                // Each iteration copies i into its own local, so every lambda
                                // below keeps its panel's position. Closures over i itself would
                                // all see the loop's final value. count is the 1-based number
                                // shown in the panel header.
                                int index = i;
                                int count = index + 1;

                                // Seeds state for positions never seen before, so the dictionary
                                // reads for the panel and its popover find a key. Entries for
                                // positions beyond a shrunken list stay in the dictionaries.
                                if (!isPanelExpanded.ContainsKey(index))
                                {
                                    isPanelExpanded.Add(index, false);
                                }

                                if (!popoverKeys.ContainsKey(index))
                                {
                                    popoverKeys.Add(index, false);
                                }

                                // Each panel is preceded by a full-width divider item inside the
                                // same panels container.
                                panels.OpenComponent<MudItem>(55);
                                panels.AddAttribute(56, "lg", 12);
                                panels.AddAttribute(57, "ChildContent", (RenderFragment)(dividerItem =>
                                {
                                    dividerItem.OpenComponent<MudDivider>(58);
                                    dividerItem.CloseComponent();
                                }));
                                panels.CloseComponent();

                                panels.OpenComponent<MudExpansionPanel>(59);
                                panels.AddAttribute(60, "Class", "expansion-panal-bg-color");
                                // The panel's expanded state comes from isPanelExpanded, and
                                // ExpandedChanged writes the new state back, so opening or closing
                                // a panel updates the dictionary that AddAddressForParty also
                                // sets.
                                panels.AddAttribute(61, "Expanded", isPanelExpanded[index]);
                                panels.AddAttribute(62, "ExpandedChanged", EventCallback.Factory.Create<bool>(this, expanded => ExpandedChanged(expanded, index)));
                                // The panel's own icon is hidden; the title content draws an icon
                                // chosen from the same expanded flag instead.
                                panels.AddAttribute(63, "HideIcon", true);
                                panels.AddAttribute(64, "TitleContent", (RenderFragment)(titleContent =>
                                {
                                    titleContent.OpenComponent<MudItem>(65);
                                    titleContent.AddAttribute(66, "lg", 12);
                                    titleContent.AddAttribute(67, "ChildContent", (RenderFragment)(panelHeader =>
                                    {
                                        panelHeader.OpenElement(68, "div");
                                        panelHeader.AddAttribute(69, "class", "spread-content");

                                        panelHeader.OpenElement(70, "div");
                                        panelHeader.AddAttribute(71, "class", "d-flex align-center");
                                        panelHeader.OpenComponent<MudIcon>(72);
                                        panelHeader.AddAttribute(73, "Class", "mr-4");
                                        // ElementAt picks the entry at this position in the
                                        // dictionary's enumeration order rather than looking up
                                        // the key, and its flag chooses between the two inline SVG
                                        // paths.
                                        panelHeader.AddAttribute(74, "Icon", isPanelExpanded.ElementAt(index).Value
                                            ? "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M7 10l5 5 5-5z\"/>"
                                            : "<path d=\"M10 17l5-5-5-5v10z\"/><path d=\"M0 24V0h24v24H0z\" fill=\"none\"/>");
                                        panelHeader.CloseComponent();

                                        panelHeader.OpenComponent<MudText>(76);
                                        panelHeader.AddAttribute(77, "Class", "expansion-header-text-icon");
                                        panelHeader.AddAttribute(78, "ChildContent", (RenderFragment)(number =>
                                        {
                                            number.AddContent(79, count.ToString());
                                        }));
                                        panelHeader.CloseComponent();

                                        panelHeader.OpenComponent<MudText>(81);
                                        panelHeader.AddAttribute(82, "Style", "max-width: 65vh; overflow: hidden; text-overflow: ellipsis; white-space: nowrap;");
                                        panelHeader.AddAttribute(83, "Typo", Typo.body1);
                                        panelHeader.AddAttribute(84, "Class", "ml-2 mr-2");
                                        panelHeader.AddAttribute(85, "ChildContent", (RenderFragment)(partyName =>
                                        {
                                            // Shows the party name in a single line, with overflow
                                            // hidden and an ellipsis when it is too long.
                                            partyName.AddContent(86, PropertyOwnerListInput.Parties[index].Name);
                                        }));
                                        panelHeader.CloseComponent();
                                        panelHeader.CloseElement();

                                        // Delete controls exist only in editable mode; read-only
                                        // panels show just the number and name.
                                        if (IsEditable)
                                        {
                                            panelHeader.OpenElement(87, "div");
                                            panelHeader.AddAttribute(88, "class", "d-inline");

                                            panelHeader.OpenComponent<MudTooltip>(89);
                                            panelHeader.AddAttribute(90, "Text", "Delete");
                                            panelHeader.AddAttribute(91, "Arrow", true);
                                            panelHeader.AddAttribute(92, "Placement", Placement.End);
                                            panelHeader.AddAttribute(93, "ChildContent", (RenderFragment)(tooltip =>
                                            {
                                                tooltip.OpenComponent<MudFab>(94);
                                                tooltip.AddAttribute(95, "zaldetor-id", "delete_btn");
                                                tooltip.AddAttribute(96, "Class", "w-h-38");
                                                // The delete button does not remove anything; it
                                                // only opens this panel's confirmation popover.
                                                tooltip.AddAttribute(97, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, _ => ToggleOpen(index, true)));
                                                tooltip.AddAttribute(98, "DropShadow", false);
                                                tooltip.AddAttribute(99, "Color", Color.Error);
                                                tooltip.AddAttribute(100, "Size", Size.Small);
                                                tooltip.AddAttribute(101, "StartIcon", "<path d=\"M0 0h24v24H0V0z\" fill=\"none\"/><path d=\"M6 19c0 1.1.9 2 2 2h8c1.1 0 2-.9 2-2V7H6v12zM8 9h8v10H8V9zm7.5-5l-1-1h-5l-1 1H5v2h14V4h-3.5z\"/>");
                                                tooltip.CloseComponent();
                                            }));
                                            panelHeader.CloseComponent();

                                            panelHeader.OpenComponent<MudPopover>(103);
                                            panelHeader.AddAttribute(104, "Style", "width: 300px;");
                                            panelHeader.AddAttribute(105, "Fixed", true);
                                            // The popover's visibility also reads by enumeration
                                            // position through ElementAt, like the expand icon
                                            // above.
                                            panelHeader.AddAttribute(106, "Open", popoverKeys.ElementAt(index).Value);
                                            panelHeader.AddAttribute(107, "OverflowBehavior", OverflowBehavior.FlipAlways);
                                            panelHeader.AddAttribute(108, "AnchorOrigin", Origin.TopCenter);
                                            panelHeader.AddAttribute(109, "TransformOrigin", Origin.BottomCenter);
                                            panelHeader.AddAttribute(110, "ChildContent", (RenderFragment)(popover =>
                                            {
                                                popover.OpenComponent<MudPaper>(111);
                                                popover.AddAttribute(112, "Outlined", true);
                                                popover.AddAttribute(113, "Class", "px-4 py-8");
                                                popover.AddAttribute(114, "ChildContent", (RenderFragment)(paper =>
                                                {
                                                    paper.OpenComponent<MudText>(115);
                                                    paper.AddAttribute(116, "Style", "word-wrap: break-word;");
                                                    paper.AddAttribute(117, "ChildContent", (RenderFragment)(question =>
                                                    {
                                                        question.OpenElement(118, "b");
                                                        question.AddContent(119, "Are you sure you want to remove \"");
                                                        // Unnamed parties are named by their position.
                                                        // Example: the second party with an empty Name is
                                                        // shown as Property Owner 2.
                                                        question.AddContent(120, string.IsNullOrEmpty(PropertyOwnerListInput.Parties[index].Name) ? $"Property Owner {count}" : PropertyOwnerListInput.Parties[index].Name);
                                                        question.AddContent(121, "\" from the list?");
                                                        question.CloseElement();
                                                    }));
                                                    paper.CloseComponent();

                                                    paper.OpenElement(123, "div");
                                                    paper.AddAttribute(124, "class", "d-flex flex-row justify-content-center mt-4");
                                                    paper.AddAttribute(125, "style", "gap: 10px;");

                                                    paper.OpenComponent<MudButton>(126);
                                                    paper.AddAttribute(127, "zaldetor-id", "yes_btn");
                                                    // The party is looked up by position when Yes is
                                                    // clicked, not when the panel was rendered. It is
                                                    // removed first, and then the popover flag at the
                                                    // same position is cleared, which also requests a
                                                    // re-render through ToggleOpen.
                                                    paper.AddAttribute(128, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () =>
                                                    {
                                                        RemoveParty(PropertyOwnerListInput.Parties[index]);
                                                        ToggleOpen(index, false);
                                                    }));
                                                    paper.AddAttribute(129, "Variant", Variant.Filled);
                                                    paper.AddAttribute(130, "Color", Color.Success);
                                                    paper.AddAttribute(131, "ChildContent", (RenderFragment)(yesText =>
                                                    {
                                                        // AddMarkupContent inserts the string as raw markup,
                                                        // so the bold tag is rendered as HTML rather than
                                                        // escaped as text.
                                                        yesText.AddMarkupContent(132, "<b>Yes</b>");
                                                    }));
                                                    paper.CloseComponent();

                                                    paper.OpenComponent<MudButton>(134);
                                                    paper.AddAttribute(135, "zaldetor-id", "no_btn");
                                                    // No only clears the popover flag at this position;
                                                    // the party list is untouched.
                                                    paper.AddAttribute(136, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, _ => ToggleOpen(index, false)));
                                                    paper.AddAttribute(137, "Variant", Variant.Filled);
                                                    paper.AddAttribute(138, "Color", Color.Error);
                                                    paper.AddAttribute(139, "ChildContent", (RenderFragment)(noText =>
                                                    {
                                                        noText.AddContent(140, "No");
                                                    }));
                                                    paper.CloseComponent();

                                                    paper.CloseElement();
                                                }));
                                                popover.CloseComponent();
                                            }));
                                            panelHeader.CloseComponent();

                                            panelHeader.CloseElement();
                                        }

                                        panelHeader.CloseElement();
                                    }));
                                    titleContent.CloseComponent();
                                }));
                                panels.AddAttribute(141, "ChildContent", (RenderFragment)(panelBody =>
                                {
                                    panelBody.OpenComponent<MudForm>(142);
                                    // Each panel body wraps its party in its own MudForm, with
                                    // that party as the model, validated by the shared validator.
                                    panelBody.AddAttribute(143, "Model", (object)PropertyOwnerListInput.Parties[index]);
                                    panelBody.AddAttribute(144, "Validation", (object)projectPartyValidator.ValidateValue);
                                    panelBody.AddAttribute(145, "ChildContent", (RenderFragment)(form =>
                                    {
                                        form.OpenComponent<ProjectPartyInformationForm>(146);
                                        // The child form receives its position as a nullable int
                                        // along with the party object itself.
                                        form.AddAttribute(147, "Index", (int?)index);
                                        form.AddAttribute(148, "ProjectPartyInformationInput", PropertyOwnerListInput.Parties[index]);
                                        // The party is read by position when the download is
                                        // requested, then passed to OnDownloadPartyGovernmentalId.
                                        form.AddAttribute(149, "OnDownloadGovernmentalId", EventCallback.Factory.Create(this, () => OnDownloadPartyGovernmentalId(PropertyOwnerListInput.Parties[index])));
                                        form.AddAttribute(150, "IsEditable", IsEditable);
                                        form.CloseComponent();
                                    }));
                                    panelBody.CloseComponent();
                                }));
                                panels.CloseComponent();
                            }
                        }));
                        grid.CloseComponent();
                    }
                }
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// User can begin to remove any party which they dont need or added by mistake
        /// </summary>
        /// <param name="partyFromModel">the party to remove from list</param>
        public void RemoveParty(ProjectPartyInformationFormModel partyFromModel)
        {
            // Example: with 3 parties this stores 2. With 1 party it becomes 0, and with none it
            // would be -1; both cases are floored to 0 below and set the removal flag.
            partyBlockCount = PropertyOwnerListInput.Parties.Count;

            partyBlockCount -= 1;

            if (partyBlockCount == 0 || partyBlockCount == -1)
            {
                partyBlockCount = 0;
                isRemoveButtonClicked = true;
            }

            // The position is looked up before removing, because after Remove the party is no
            // longer in the list and IndexOf would not find it. ShiftDown on isPanelExpanded is
            // only called when the party was found.
            int removedIndex = PropertyOwnerListInput.Parties.IndexOf(partyFromModel);
            if (removedIndex >= 0)
            {
                isPanelExpanded.ShiftDown(removedIndex);
            }

            // popoverKeys is not shifted here; the Yes handler clears the flag at the removed
            // position after this call returns.
            PropertyOwnerListInput.Parties.Remove(partyFromModel);

            // Cleared on every removal; nothing else in this component changes it.
            isOpenPopover = false;
        }

        /// <summary>
        /// Adds a new party to the list and expands only its panel
        /// </summary>
        public void AddAddressForParty()
        {
            // Example: with 2 parties this stores 3, the count the list will have once the new
            // party is added below.
            partyBlockCount = PropertyOwnerListInput.Parties.Count;

            partyBlockCount += 1;

            isRemoveButtonClicked = false;

            // The new party is a blank ProjectPartyInformationFormModel; the user fills it in
            // through the panel's child form.
            PropertyOwnerListInput.Parties.Add(new ProjectPartyInformationFormModel());

            // Requests a render for the new party, but the loop below does not depend on it having
            // run: ExpandedChanged assigns through the indexer, which creates a missing key.
            StateHasChanged();

            // Only the last position is expanded. Example: after adding a third party, positions 0
            // and 1 are set to false and position 2 to true.
            for (int i = 0; i < PropertyOwnerListInput.Parties.Count; i++)
            {
                ExpandedChanged(i + 1 == PropertyOwnerListInput.Parties.Count, i);
            }

            // Renders again so the final expanded flags are shown.
            StateHasChanged();
        }

        /// <summary>
        /// User can add a phone number in text field
        /// </summary>
        /// <param name="value">phone number</param>
        public void GetContactPhoneForParty(string value)
        {
            // Writes to whichever party GetIndexForParty last selected, or to position 0 if it was
            // never called, so the index must be set first and must be inside the list.
            PropertyOwnerListInput.Parties[indexValue].Phone = value;
            StateHasChanged();
        }

        /// <summary>
        /// Sets the index of the party being edited
        /// </summary>
        /// <param name="index">provide the index number</param>
        public void GetIndexForParty(int index)
        {
            // Only stores the position; no check is made against the list length until a setter
            // uses it.
            indexValue = index;
        }

        /// <summary>
        /// User can expand the panel
        /// </summary>
        /// <param name="newVal">the news value</param>
        /// <param name="index">panel's index number</param>
        private void ExpandedChanged(bool newVal, int index)
        {
            // Indexer assignment adds the key if it is missing and overwrites it otherwise, so
            // this works for positions the render has not seeded yet.
            isPanelExpanded[index] = newVal;
        }

        /// <summary>
        /// Sets the phone country code of the party being edited
        /// </summary>
        /// <param name="value">the value</param>
        public void GetCodeForParty(string value)
        {
            // Like the phone setter, this relies on indexValue having been set to a valid position
            // by GetIndexForParty.
            PropertyOwnerListInput.Parties[indexValue].CountryCode = value;
            StateHasChanged();
        }

        /// <summary>
        /// User can toggle the pop over
        /// </summary>
        /// <param name="index">index value for the index</param>
        /// <param name="isOpen">the status value</param>
        private void ToggleOpen(int index, bool isOpen)
        {
            if (isOpen)
            {
                // FirstOrDefault on an empty match returns a default pair with Value false, so
                // checking Value tells apart finding no open popover from finding the one at key
                // 0.
                var open = popoverKeys.Where(kvp => kvp.Value).FirstOrDefault();
                if (open.Value)
                {
                    // Closing the previously open popover keeps at most one confirmation open when
                    // a new one opens.
                    popoverKeys[open.Key] = false;
                }
            }

            // Applies the requested state to this position whether or not another popover was
            // closed above, then re-renders.
            popoverKeys[index] = isOpen;

            StateHasChanged();
        }

        /// <summary>
        /// Download the governemt id
        /// </summary>
        /// <param name="party">party with governemnt id</param>
        /// <returns>a task that completes when the download request has been passed on</returns>
        public async Task OnDownloadPartyGovernmentalId(ProjectPartyInformationFormModel party)
        {
            // Passes only the stored path string to the parent, which decides how to download it.
            await OnDownloadGovernmentalId.InvokeAsync(party.GovernmentIdPath);
        }

        /// <summary>
        /// Gets or sets the toast notification object.
        /// </summary>
        [Inject]
        private ISnackbar Toaster { get; set; }
    }
}
