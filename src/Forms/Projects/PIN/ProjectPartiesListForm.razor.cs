/*
 * Renders an editable list of project parties as a Blazor component, built by hand with a
 * RenderTreeBuilder and MudBlazor controls over the Parties list and Empty flag of the bound
 * ProjectPartiesListFormModel. BuildRenderTree lays out a header, a collapsible help panel, an
 * optional not-applicable checkbox and an error line. Unless Empty is set, it then adds an add
 * button and one expansion panel per party, each holding a ProjectRoleInformationForm. Two
 * dictionaries keyed by list position, isPanelExpanded and popoverKeys, hold each panel's expanded
 * state and each delete popover's open state. RenderParties fills their missing keys before they
 * are read, and RemoveParty and AddAddressForParty keep them lined up as the list changes.
 * Deleting goes through a confirmation popover: the delete button opens it with ToggleOpen, and
 * its Yes button calls RemoveParty and then closes it.
 */
using System.Linq.Expressions;
using Zaldetor.CosmosDB.Extensions;
using Zaldetor.Web.UI.Commons.Client.Extensions;
using Zaldetor.Web.UI.Commons.Client.Forms.Projects.PIN.Constants;
using Zaldetor.Web.UI.Commons.Client.Forms.Projects.PIN.Model;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;
using static Zaldetor.Web.UI.Commons.Client.Forms.Projects.PIN.Model.ProjectRoleInformationFormModel;

namespace Zaldetor.Web.UI.Commons.Client.Forms.Projects.PIN
{
    /// <summary>
    /// Edits the party list in place: every add, remove and checkbox change mutates the
    /// ProjectPartiesListInput object the parent passed in, and no change callback is raised for
    /// these edits.
    /// </summary>
    public class ProjectPartiesListForm : ComponentBase
    {
        /// <summary>
        /// Set by the parent to allow the empty-list error, which BuildRenderTree shows only while
        /// Empty is unticked and Parties has zero items.
        /// </summary>
        [Parameter] public bool ProjectPartiesError { get; set; }

        /// <summary>
        /// Shows the checkbox that lets the user mark the list as not applicable through
        /// ProjectPartiesListInput.Empty.
        /// </summary>
        [Parameter] public bool CanBeEmpty { get; set; }

        /// <summary>
        /// Supplies the header's Title and Description text.
        /// </summary>
        [Parameter] public ProjectPartyLabel Label { get; set; } = new ProjectPartyLabel();

        [Parameter] public bool ShowEditInfoText { get; set; }

        /// <summary>
        /// Text of the add button; the same text, passed through ConvertToLowerSnakeCase, also
        /// becomes the button's zaldetor-id attribute.
        /// </summary>
        [Parameter] public string AddButtonTitle { get; set; } = "";

        /// <summary>
        /// When false, hides the add button and the delete controls, disables the empty checkbox,
        /// and is passed on to each child ProjectRoleInformationForm.
        /// </summary>
        [Parameter] public bool IsEditable { get; set; } = true;

        [Parameter] public string PartyName { get; set; } = "";

        /// <summary>
        /// Raised with a party's GovernmentIdPath when a child form asks to download that party's
        /// governmental id.
        /// </summary>
        [Parameter] public EventCallback<string> OnDownloadGovernmentalId { get; set; }

        /// <summary>
        /// The model being edited; its Parties list and Empty flag are read on every render and
        /// changed directly by this component.
        /// </summary>
        [Parameter] public ProjectPartiesListFormModel ProjectPartiesListInput { get; set; } = new();

        [Parameter] public bool NeedsRole { get; set; } = true;

        [Parameter] public bool NeedsDescription { get; set; } = true;

        /// <summary>
        /// Label next to the empty checkbox, also quoted in bold inside the empty-list error so the
        /// message names the box to tick.
        /// </summary>
        [Parameter] public string CanBeEmptyText { get; set; } = "Currently Not Applicable";

        [Parameter] public string Status { get; set; } = string.Empty;

        [Inject] private ISnackbar Toaster { get; set; }

        /// <summary>
        /// Expanded state of each party panel, keyed by the party's position in Parties rather than
        /// by the party object.
        /// </summary>
        private Dictionary<int, bool> isPanelExpanded = new();

        /// <summary>
        /// Position used by GetContactPhoneForParty and GetCodeForParty. It starts at 0 and only
        /// GetIndexForParty changes it, so that must run first for the phone or code to land on the
        /// intended party.
        /// </summary>
        private int indexValue { get; set; }

        private int partyBlockCount { get; set; }

        /// <summary>
        /// Open state of each party's delete confirmation popover, keyed by list position;
        /// ToggleOpen closes any open entry before opening another.
        /// </summary>
        private Dictionary<int, bool> popoverKeys = new();

        /// <summary>
        /// Validator whose ValidateValue is handed to each party's MudForm as its Validation.
        /// </summary>
        private ProjectRoleInformationFluentValidator projectPartyValidator = new();
        /// <summary>
        /// Mirrors the More Info panel's expanded state, fed back through its ExpandedChanged, and
        /// picks the up or down arrow in that panel's title.
        /// </summary>
        private bool isOpen;

        private bool isRemoveButtonClicked { get; set; }

        /// <summary>
        /// Sequence numbers are hard-coded so Blazor's diff can match each frame across renders;
        /// when editing, keep them constant per call site and increasing within each builder.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MudGrid>(0);
            builder.AddAttribute(1, "ChildContent", (RenderFragment)(gridBuilder =>
            {
                RenderHeader(gridBuilder);
                RenderInfoPanel(gridBuilder);

                // The checkbox is rendered whenever the list may be empty, ahead of the error line
                // and the party list.
                if (CanBeEmpty)
                {
                    RenderEmptyOption(gridBuilder);
                }

                // The error appears only when the parent flags an error, the user has not ticked
                // the not-applicable box, and no party has been added yet.
                if (ProjectPartiesError && !ProjectPartiesListInput.Empty && ProjectPartiesListInput.Parties.Count == 0)
                {
                    RenderEmptyError(gridBuilder);
                }

                // Ticking Empty hides the add button and every party panel but leaves Parties
                // untouched, so unticking it shows the same parties again.
                if (!ProjectPartiesListInput.Empty)
                {
                    if (IsEditable)
                    {
                        RenderAddButton(gridBuilder);
                    }

                    if (ProjectPartiesListInput.Parties != null && ProjectPartiesListInput.Parties.Count > 0)
                    {
                        RenderParties(gridBuilder);
                    }
                }
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Header row: Label.Title in bold at h5 size, with Label.Description beneath it.
        /// </summary>
        private void RenderHeader(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MudItem>(2);
            builder.AddAttribute(3, "lg", 12);
            builder.AddAttribute(4, "ChildContent", (RenderFragment)(itemBuilder =>
            {
                itemBuilder.OpenComponent<MudText>(5);
                itemBuilder.AddAttribute(6, "Typo", Typo.h5);
                itemBuilder.AddAttribute(7, "ChildContent", (RenderFragment)(titleBuilder =>
                {
                    titleBuilder.OpenElement(8, "b");
                    titleBuilder.AddContent(9, Label.Title);
                    titleBuilder.CloseElement();
                }));
                itemBuilder.CloseComponent();

                itemBuilder.OpenComponent<MudText>(11);
                itemBuilder.AddAttribute(12, "Typo", Typo.subtitle1);
                itemBuilder.AddAttribute(13, "Class", "mt-1");
                itemBuilder.AddAttribute(14, "ChildContent", (RenderFragment)(descriptionBuilder =>
                {
                    descriptionBuilder.AddContent(15, Label.Description);
                }));
                itemBuilder.CloseComponent();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// More Info panel holding two static images. HideIcon suppresses the default chevron, so
        /// the title draws its own arrow from isOpen.
        /// </summary>
        private void RenderInfoPanel(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MudItem>(17);
            builder.AddAttribute(18, "lg", 12);
            builder.AddAttribute(19, "ChildContent", (RenderFragment)(itemBuilder =>
            {
                itemBuilder.OpenComponent<MudExpansionPanels>(20);
                itemBuilder.AddAttribute(21, "Outlined", false);
                itemBuilder.AddAttribute(22, "Elevation", 0);
                itemBuilder.AddAttribute(23, "ChildContent", (RenderFragment)(panelsBuilder =>
                {
                    panelsBuilder.OpenComponent<MudExpansionPanel>(24);
                    panelsBuilder.AddAttribute(25, "Class", "bg-default");
                    panelsBuilder.AddAttribute(26, "HideIcon", true);
                    panelsBuilder.AddAttribute(27, "Expanded", isOpen);
                    // Writing isOpen back is what lets the next render pick the right arrow; an
                    // EventCallback created with this as receiver re-renders the component after
                    // the handler runs.
                    panelsBuilder.AddAttribute(28, "ExpandedChanged", EventCallback.Factory.Create<bool>(this, (bool value) =>
                    {
                        isOpen = value;
                    }));
                    panelsBuilder.AddAttribute(29, "TitleContent", (RenderFragment)(titleBuilder =>
                    {
                        titleBuilder.OpenElement(30, "div");
                        titleBuilder.AddAttribute(31, "class", "d-flex spread-content");
                        titleBuilder.OpenElement(32, "div");
                        titleBuilder.AddAttribute(33, "class", "d-flex");
                        titleBuilder.OpenComponent<MudIcon>(34);
                        titleBuilder.AddAttribute(35, "Color", Color.Primary);
                        titleBuilder.AddAttribute(36, "Class", "mr-4");
                        titleBuilder.AddAttribute(37, "Icon", Icons.Material.Outlined.Info);
                        titleBuilder.CloseComponent();
                        titleBuilder.OpenComponent<MudText>(39);
                        titleBuilder.AddAttribute(40, "Color", Color.Primary);
                        titleBuilder.AddAttribute(41, "ChildContent", (RenderFragment)(textBuilder =>
                        {
                            textBuilder.AddMarkupContent(42, "<u>More Info</u>");
                        }));
                        titleBuilder.CloseComponent();
                        titleBuilder.CloseElement();
                        titleBuilder.OpenComponent<MudIcon>(44);
                        // Up arrow while the help panel is open, down arrow while it is closed.
                        titleBuilder.AddAttribute(45, "Icon", isOpen ? Icons.Material.Filled.ArrowDropUp : Icons.Material.Filled.ArrowDropDown);
                        titleBuilder.CloseComponent();
                        titleBuilder.CloseElement();
                    }));
                    panelsBuilder.AddAttribute(46, "ChildContent", (RenderFragment)(contentBuilder =>
                    {
                        contentBuilder.OpenElement(47, "div");
                        contentBuilder.AddAttribute(48, "class", "text-center");
                        contentBuilder.OpenComponent<MudImage>(49);
                        contentBuilder.AddAttribute(50, "Src", "_content/WelteZo/images/Project_Parties_1.png");
                        contentBuilder.AddAttribute(51, "Alt", "Project_Parties_1");
                        contentBuilder.CloseComponent();
                        contentBuilder.OpenComponent<MudImage>(53);
                        contentBuilder.AddAttribute(54, "Class", "mt-6 mb-4");
                        contentBuilder.AddAttribute(55, "Src", "_content/WelteZo/images/Project_Parties_2.png");
                        contentBuilder.AddAttribute(56, "Alt", "Project_Parties_2");
                        contentBuilder.CloseComponent();
                        contentBuilder.CloseElement();
                    }));
                    panelsBuilder.CloseComponent();
                }));
                itemBuilder.CloseComponent();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Checkbox bound to ProjectPartiesListInput.Empty through Value and ValueChanged, with For
        /// pointing MudBlazor at the same property.
        /// </summary>
        private void RenderEmptyOption(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MudItem>(57);
            builder.AddAttribute(58, "lg", 12);
            builder.AddAttribute(59, "ChildContent", (RenderFragment)(itemBuilder =>
            {
                itemBuilder.OpenElement(60, "div");
                itemBuilder.AddAttribute(61, "class", "d-flex flex-row align-center");
                itemBuilder.OpenComponent<MudCheckBox<bool>>(62);
                itemBuilder.AddAttribute(63, "zaldetor-id", "empty_check");
                itemBuilder.AddAttribute(64, "Class", "w-max-content");
                itemBuilder.AddAttribute(65, "Disabled", !IsEditable);
                itemBuilder.AddAttribute(66, "For", (Expression<Func<bool>>)(() => ProjectPartiesListInput.Empty));
                itemBuilder.AddAttribute(67, "Color", Color.Primary);
                itemBuilder.AddAttribute(68, "Dense", false);
                itemBuilder.AddAttribute(69, "Ripple", true);
                itemBuilder.AddAttribute(70, "Value", ProjectPartiesListInput.Empty);
                itemBuilder.AddAttribute(71, "ValueChanged", EventCallback.Factory.Create<bool>(this, (bool value) =>
                {
                    ProjectPartiesListInput.Empty = value;
                }));
                itemBuilder.CloseComponent();
                itemBuilder.OpenComponent<MudText>(73);
                itemBuilder.AddAttribute(74, "ChildContent", (RenderFragment)(textBuilder =>
                {
                    textBuilder.AddContent(75, CanBeEmptyText);
                }));
                itemBuilder.CloseComponent();
                itemBuilder.CloseElement();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// The message embeds CanBeEmptyText in bold so it names the exact checkbox the user is
        /// told to tick.
        /// </summary>
        private void RenderEmptyError(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MudItem>(76);
            builder.AddAttribute(77, "lg", 12);
            builder.AddAttribute(78, "ChildContent", (RenderFragment)(itemBuilder =>
            {
                itemBuilder.OpenComponent<MudText>(79);
                itemBuilder.AddAttribute(80, "Typo", Typo.subtitle2);
                itemBuilder.AddAttribute(81, "Color", Color.Error);
                itemBuilder.AddAttribute(82, "ChildContent", (RenderFragment)(textBuilder =>
                {
                    textBuilder.AddContent(83, "The party list cannot be empty. If you do not have any parties yet, please, check the ");
                    textBuilder.OpenElement(84, "b");
                    textBuilder.AddContent(85, CanBeEmptyText);
                    textBuilder.CloseElement();
                    textBuilder.AddContent(86, " box.");
                }));
                itemBuilder.CloseComponent();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Shown only for an editable list not marked Empty; a click runs AddAddressForParty, which
        /// appends a blank party.
        /// </summary>
        private void RenderAddButton(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MudItem>(87);
            builder.AddAttribute(88, "lg", 12);
            builder.AddAttribute(89, "Class", "justify-start");
            builder.AddAttribute(90, "ChildContent", (RenderFragment)(itemBuilder =>
            {
                itemBuilder.OpenComponent<MudButton>(91);
                itemBuilder.AddAttribute(92, "zaldetor-id", AddButtonTitle.ConvertToLowerSnakeCase(true));
                itemBuilder.AddAttribute(93, "StartIcon", Icons.Material.Filled.Add);
                itemBuilder.AddAttribute(94, "Class", "mb-4");
                itemBuilder.AddAttribute(95, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, AddAddressForParty));
                itemBuilder.AddAttribute(96, "Variant", Variant.Outlined);
                itemBuilder.AddAttribute(97, "Color", Color.Primary);
                itemBuilder.AddAttribute(98, "ChildContent", (RenderFragment)(buttonBuilder =>
                {
                    buttonBuilder.AddContent(99, AddButtonTitle);
                }));
                itemBuilder.CloseComponent();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Emits a divider and an expansion panel for each party, in list order.
        /// </summary>
        private void RenderParties(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MudExpansionPanels>(100);
            builder.AddAttribute(101, "ChildContent", (RenderFragment)(panelsBuilder =>
            {
                for (int i = 0; i < ProjectPartiesListInput.Parties.Count; i++)
                {
                    // The loop variable is copied so each lambda below keeps its own position;
                    // closing over i directly would leave every callback with i's final value,
                    // which equals Count.
                    int index = i;
                    // 1-based number shown in the title, so index 0 displays as 1.
                    int count = index + 1;

                    // Keys for new positions are added as false before the panel, title and
                    // popover read them by indexer, which would throw on a missing key.
                    if (!isPanelExpanded.ContainsKey(index))
                        isPanelExpanded.Add(index, false);

                    if (!popoverKeys.ContainsKey(index))
                        popoverKeys.Add(index, false);

                    panelsBuilder.OpenComponent<MudItem>(102);
                    panelsBuilder.AddAttribute(103, "lg", 12);
                    panelsBuilder.AddAttribute(104, "ChildContent", (RenderFragment)(dividerBuilder =>
                    {
                        dividerBuilder.OpenComponent<MudDivider>(105);
                        dividerBuilder.CloseComponent();
                    }));
                    panelsBuilder.CloseComponent();

                    panelsBuilder.OpenComponent<MudExpansionPanel>(106);
                    panelsBuilder.AddAttribute(107, "Class", "expansion-panal-bg-color");
                    // Expanded comes from the dictionary, and changes flow back through
                    // ExpandedChanged, so the title arrow follows the panel's real state.
                    panelsBuilder.AddAttribute(108, "Expanded", isPanelExpanded[index]);
                    panelsBuilder.AddAttribute(109, "ExpandedChanged", EventCallback.Factory.Create<bool>(this, (bool expanded) =>
                    {
                        ExpandedChanged(expanded, index);
                    }));
                    panelsBuilder.AddAttribute(110, "HideIcon", true);
                    // Title and form receive the position, not the party, so they always read
                    // whichever party currently sits at that index.
                    panelsBuilder.AddAttribute(111, "TitleContent", (RenderFragment)(titleBuilder => RenderPartyTitle(titleBuilder, index, count)));
                    panelsBuilder.AddAttribute(187, "ChildContent", (RenderFragment)(contentBuilder => RenderPartyForm(contentBuilder, index)));
                    panelsBuilder.CloseComponent();
                }
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Title row: an arrow pointing down when the panel is expanded and right when it is
        /// collapsed, the 1-based number, the party name and, when editable, the delete button with
        /// its popover.
        /// </summary>
        private void RenderPartyTitle(RenderTreeBuilder builder, int index, int count)
        {
            builder.OpenComponent<MudItem>(112);
            builder.AddAttribute(113, "lg", 12);
            builder.AddAttribute(114, "ChildContent", (RenderFragment)(itemBuilder =>
            {
                itemBuilder.OpenElement(115, "div");
                itemBuilder.AddAttribute(116, "class", "spread-content");
                itemBuilder.OpenElement(117, "div");
                itemBuilder.AddAttribute(118, "class", "d-flex align-center");
                itemBuilder.OpenComponent<MudIcon>(119);
                itemBuilder.AddAttribute(120, "Class", "mr-4");
                itemBuilder.AddAttribute(121, "Icon", isPanelExpanded[index] ? Icons.Material.Filled.ArrowDropDown : Icons.Material.Filled.ArrowRight);
                itemBuilder.CloseComponent();
                itemBuilder.OpenComponent<MudText>(123);
                itemBuilder.AddAttribute(124, "Class", "expansion-header-text-icon");
                itemBuilder.AddAttribute(125, "ChildContent", (RenderFragment)(countBuilder =>
                {
                    countBuilder.AddContent(126, count.ToString());
                }));
                itemBuilder.CloseComponent();
                itemBuilder.OpenComponent<MudText>(128);
                itemBuilder.AddAttribute(129, "Typo", Typo.body1);
                itemBuilder.AddAttribute(130, "Class", "ml-2 mr-2");
                itemBuilder.AddAttribute(131, "ChildContent", (RenderFragment)(nameBuilder =>
                {
                    nameBuilder.AddContent(132, ProjectPartiesListInput.Parties[index].Name);
                }));
                itemBuilder.CloseComponent();
                itemBuilder.CloseElement();

                if (IsEditable)
                {
                    itemBuilder.OpenElement(133, "div");
                    itemBuilder.AddAttribute(134, "class", "d-inline");
                    itemBuilder.OpenComponent<MudTooltip>(135);
                    itemBuilder.AddAttribute(136, "Text", "Delete");
                    itemBuilder.AddAttribute(137, "Arrow", true);
                    itemBuilder.AddAttribute(138, "Placement", Placement.End);
                    itemBuilder.AddAttribute(139, "ChildContent", (RenderFragment)(tooltipBuilder =>
                    {
                        tooltipBuilder.OpenComponent<MudFab>(140);
                        tooltipBuilder.AddAttribute(141, "zaldetor-id", "delete_btn");
                        tooltipBuilder.AddAttribute(142, "Class", "w-h-38");
                        tooltipBuilder.AddAttribute(143, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, (MouseEventArgs _) =>
                        {
                            // Opening goes through ToggleOpen so any other party's open
                            // confirmation closes first.
                            ToggleOpen(index, true);
                        }));
                        tooltipBuilder.AddAttribute(144, "DropShadow", false);
                        tooltipBuilder.AddAttribute(145, "Color", Color.Error);
                        tooltipBuilder.AddAttribute(146, "Size", Size.Small);
                        tooltipBuilder.AddAttribute(147, "StartIcon", Icons.Material.Outlined.Delete);
                        tooltipBuilder.CloseComponent();
                    }));
                    itemBuilder.CloseComponent();

                    // Fixed popover anchored above the delete button; whether it shows depends
                    // solely on popoverKeys[index].
                    itemBuilder.OpenComponent<MudPopover>(149);
                    itemBuilder.AddAttribute(150, "Fixed", true);
                    itemBuilder.AddAttribute(151, "Style", "width: 300px;");
                    itemBuilder.AddAttribute(152, "Open", popoverKeys[index]);
                    itemBuilder.AddAttribute(153, "AnchorOrigin", Origin.TopCenter);
                    itemBuilder.AddAttribute(154, "TransformOrigin", Origin.BottomCenter);
                    itemBuilder.AddAttribute(155, "Paper", false);
                    itemBuilder.AddAttribute(156, "ChildContent", (RenderFragment)(popoverBuilder => RenderRemoveConfirmation(popoverBuilder, index, count)));
                    itemBuilder.CloseComponent();
                    itemBuilder.CloseElement();
                }

                itemBuilder.CloseElement();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Confirmation body: a question naming the party, then Yes and No buttons that both close
        /// the popover at this position.
        /// </summary>
        private void RenderRemoveConfirmation(RenderTreeBuilder builder, int index, int count)
        {
            builder.OpenComponent<MudPaper>(157);
            builder.AddAttribute(158, "Outlined", true);
            builder.AddAttribute(159, "Class", "px-4 py-8");
            builder.AddAttribute(160, "ChildContent", (RenderFragment)(paperBuilder =>
            {
                paperBuilder.OpenComponent<MudText>(161);
                paperBuilder.AddAttribute(162, "Style", "word-wrap: break-word;");
                paperBuilder.AddAttribute(163, "ChildContent", (RenderFragment)(questionBuilder =>
                {
                    string partyName = ProjectPartiesListInput.Parties[index].Name;

                    questionBuilder.OpenElement(164, "b");
                    questionBuilder.AddContent(165, "Are you sure you want to remove \"");
                    // Unnamed parties fall back to a numbered label, so a third party whose Name
                    // is null or empty appears as Project Parties 3.
                    questionBuilder.AddContent(166, !string.IsNullOrEmpty(partyName) ? partyName : $"Project Parties {count}");
                    questionBuilder.AddContent(167, "\" from the list?");
                    questionBuilder.CloseElement();
                }));
                paperBuilder.CloseComponent();

                paperBuilder.OpenElement(169, "div");
                paperBuilder.AddAttribute(170, "class", "d-flex flex-row justify-content-center mt-4");
                paperBuilder.AddAttribute(171, "style", "gap: 10px;");

                paperBuilder.OpenComponent<MudButton>(172);
                paperBuilder.AddAttribute(173, "zaldetor-id", "yes_btn");
                paperBuilder.AddAttribute(174, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () =>
                {
                    // The party is looked up by position at click time and removed. The popover at
                    // that position is then closed, and after the removal that position belongs to
                    // the next party or to none.
                    RemoveParty(ProjectPartiesListInput.Parties[index]);
                    ToggleOpen(index, false);
                }));
                paperBuilder.AddAttribute(175, "Variant", Variant.Filled);
                paperBuilder.AddAttribute(176, "Color", Color.Success);
                paperBuilder.AddAttribute(177, "ChildContent", (RenderFragment)(yesBuilder =>
                {
                    yesBuilder.AddMarkupContent(178, "<b>Yes</b>");
                }));
                paperBuilder.CloseComponent();

                paperBuilder.OpenComponent<MudButton>(180);
                paperBuilder.AddAttribute(181, "zaldetor-id", "no_btn");
                paperBuilder.AddAttribute(182, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, (MouseEventArgs _) =>
                {
                    ToggleOpen(index, false);
                }));
                paperBuilder.AddAttribute(183, "Variant", Variant.Filled);
                paperBuilder.AddAttribute(184, "Color", Color.Error);
                paperBuilder.AddAttribute(185, "ChildContent", (RenderFragment)(noBuilder =>
                {
                    noBuilder.AddContent(186, "No");
                }));
                paperBuilder.CloseComponent();

                paperBuilder.CloseElement();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Per-party form: MudForm validates the party model with projectPartyValidator, and the
        /// inner ProjectRoleInformationForm edits that same model object.
        /// </summary>
        private void RenderPartyForm(RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<MudForm>(188);
            builder.AddAttribute(189, "Model", (object)ProjectPartiesListInput.Parties[index]);
            builder.AddAttribute(190, "Validation", (object)projectPartyValidator.ValidateValue);
            builder.AddAttribute(191, "ChildContent", (RenderFragment)(formBuilder =>
            {
                formBuilder.OpenComponent<ProjectRoleInformationForm>(192);
                formBuilder.AddAttribute(193, "Index", (int?)index);
                formBuilder.AddAttribute(194, "ProjectRoleInformationInput", ProjectPartiesListInput.Parties[index]);
                // Download requests go through OnDownloadPartyGovernmentalId, re-reading
                // Parties[index] at the moment they are invoked.
                formBuilder.AddAttribute(195, "OnDownloadGovernmentalId", EventCallback.Factory.Create(this, async () =>
                {
                    await OnDownloadPartyGovernmentalId(ProjectPartiesListInput.Parties[index]);
                }));
                formBuilder.AddAttribute(196, "IsEditable", IsEditable);
                formBuilder.CloseComponent();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Shows or hides the delete popover at index. Here isOpen is the parameter, which hides
        /// the help panel's isOpen field inside this method.
        /// </summary>
        void ToggleOpen(int index, bool isOpen)
        {
            if (isOpen)
            {
                // When nothing is open, FirstOrDefault yields a default pair (key 0, value false),
                // so the Value check skips it instead of touching key 0. If popover 2 is open and
                // the user clicks delete on party 0, entry 2 becomes false and entry 0 becomes
                // true.
                KeyValuePair<int, bool> currentOpenedParty = popoverKeys.Where(kvp => kvp.Value).FirstOrDefault();

                if (currentOpenedParty.Value)
                    popoverKeys[currentOpenedParty.Key] = false;
            }

            popoverKeys[index] = isOpen;
            // Requests a render so each popover's Open attribute picks up the new state.
            StateHasChanged();
        }

        public void RemoveParty(ProjectRoleInformationFormModel partyFromModel)
        {
            // partyBlockCount ends as the count after removal, floored at 0. Removing from 3
            // parties gives 2; removing the last party gives 0 and also sets
            // isRemoveButtonClicked.
            partyBlockCount = ProjectPartiesListInput.Parties.Count;
            partyBlockCount -= 1;

            if (partyBlockCount == 0 || partyBlockCount == -1)
            {
                partyBlockCount = 0;
                isRemoveButtonClicked = true;
            }

            // The position is read before Remove, while the item is still present. IndexOf and
            // Remove both match by equality, so they target the same first matching entry. A party
            // not in the list gives -1 and leaves the dictionaries as they are.
            int removedIndex = ProjectPartiesListInput.Parties.IndexOf(partyFromModel);

            ProjectPartiesListInput.Parties.Remove(partyFromModel);

            if (removedIndex >= 0)
            {
                // Both dictionaries are handed the removed position because every party after it
                // now sits one index lower, and their keys are positions.
                isPanelExpanded.ShiftDown(removedIndex);
                popoverKeys.ShiftDown(removedIndex);
            }
        }

        /// <summary>
        /// Appends a blank party and leaves only the new, last panel expanded.
        /// </summary>
        public void AddAddressForParty()
        {
            // partyBlockCount becomes the count after the add, and isRemoveButtonClicked is
            // cleared.
            partyBlockCount = ProjectPartiesListInput.Parties.Count;
            partyBlockCount += 1;
            isRemoveButtonClicked = false;

            ProjectPartiesListInput.Parties.Add(new ProjectRoleInformationFormModel());

            StateHasChanged();

            // Expands only the last index. After adding to 2 existing parties, Count is 3, so
            // indexes 0 and 1 get false and index 2 gets true. ExpandedChanged assigns by indexer,
            // which adds the new index's key if RenderParties has not done so yet.
            for (int i = 0; i < ProjectPartiesListInput.Parties.Count; i++)
            {
                ExpandedChanged(i + 1 == ProjectPartiesListInput.Parties.Count, i);
            }
            StateHasChanged();
        }

        /// <summary>
        /// Writes the phone to the party at indexValue, not to a party passed in, so
        /// GetIndexForParty must have set a valid position first.
        /// </summary>
        public void GetContactPhoneForParty(string value)
        {
            ProjectPartiesListInput.Parties[indexValue].Phone = value;
            StateHasChanged();
        }

        public void GetIndexForParty(int index)
        {
            indexValue = index;
        }

        /// <summary>
        /// Stores a panel's expanded state; assignment by indexer adds the key when missing and
        /// overwrites it otherwise.
        /// </summary>
        private void ExpandedChanged(bool newVal, int index)
        {
            isPanelExpanded[index] = newVal;
        }

        /// <summary>
        /// Same pattern as GetContactPhoneForParty, but for the country code.
        /// </summary>
        public void GetCodeForParty(string value)
        {
            ProjectPartiesListInput.Parties[indexValue].CountryCode = value;
            StateHasChanged();
        }

        /// <summary>
        /// Passes only the party's GovernmentIdPath on to the parent's OnDownloadGovernmentalId
        /// callback.
        /// </summary>
        public async Task OnDownloadPartyGovernmentalId(ProjectRoleInformationFormModel party)
        {
            await OnDownloadGovernmentalId.InvokeAsync(party.GovernmentIdPath);
        }
    }
}
