/*
 * Renders a project-area ownership editor as a Blazor component whose render tree is built by
 * hand: the farm name, acre/hectare toggle and read-only totals at the top, then one expansion
 * panel per field of ProjectAreaFormModelInput, and finally two bulk-upload drawers. Persistence
 * is left to the parent: Save, Cancel, delete, upload and download actions call the parameter
 * callbacks with the field or the whole model, and the parent can call UpdateField afterwards to
 * reset a panel's buttons. Per-panel UI state (expanded, button flags, delete popover, child form
 * reference) lives in dictionaries keyed by the field's position in Fields, which the render loop
 * fills lazily. Unit switching rewrites every field's area values and the two totals in place, so
 * the displayed unit and the stored numbers change together.
 */
using System.Linq;
using System.Linq.Expressions;
using Zaldetor.Web.UI.Commons.Client.Extensions;
using Zaldetor.Web.UI.Commons.Client.Forms.Projects.PIN.Model;
using Zaldetor.Web.UI.Shared.Geometry;
using Zaldetor.Web.UI.Shared.Model;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;

namespace Zaldetor.Web.UI.Commons.Client.Forms.Projects.PIN
{
    public class ProjectAreaOwnershipForm : ComponentBase
    {

        /// <summary>
        /// Used only to pass the current page address to the two upload drawers when they are
        /// prepared.
        /// </summary>
        [Inject] NavigationManager NavigationManager { get; set; }

        /// <summary>
        /// Receives the ownership document file path stored on a field when the child form asks to
        /// download it.
        /// </summary>
        [Parameter] public EventCallback<string> OnDownloadProjectAreaOwnershipDocument { get; set; }

        [Parameter] public EventCallback<string> OnDownloadProjectAreaPermissionDocument { get; set; }

        /// <summary>
        /// Required, so a parent must always supply it; invoked with the field and its position in
        /// Fields when that panel's Save button is clicked, and awaited inside the click handler.
        /// </summary>
        [Parameter] public required Func<ProjectAreaFieldFormModel, int, Task> OnPatchField { get; set; }

        /// <summary>
        /// Awaited first by OnBaseRevertField, which clears the child form's selected files only
        /// after this completes.
        /// </summary>
        [Parameter] public required Func<ProjectAreaFieldFormModel, int, Task> OnRevertField { get; set; }

        /// <summary>
        /// Called with the whole model after the chosen field has already been removed from Fields,
        /// so the parent sees the list without it.
        /// </summary>
        [Parameter] public EventCallback<ProjectAreaFormModel> OnDeleteProjectAreaField { get; set; }

        /// <summary>
        /// Called by OnUploadChanged with the model after either bulk-upload drawer reports an
        /// upload.
        /// </summary>
        [Parameter] public EventCallback<ProjectAreaFormModel> OnUploadOwnershipDocuments { get; set; }

        [Parameter] public string Status { get; set; } = string.Empty;

        /// <summary>
        /// When false, the name field is disabled, the unit buttons do nothing, and the
        /// bulk-upload, add, save, cancel and delete controls are not rendered at all.
        /// </summary>
        [Parameter] public bool IsEditable { get; set; } = true;

        [Parameter] public bool IsRequired { get; set; } = true;

        /// <summary>
        /// OnInitialized, AddProjectField and the unit conversions use Fields without a null check,
        /// so the model passed in must carry a non-null Fields list.
        /// </summary>
        [Parameter] public ProjectAreaFormModel ProjectAreaFormModelInput { get; set; } = new ProjectAreaFormModel();

        /// <summary>
        /// Scratch value for AddProjectField and RemoveProjectField, recomputed from Fields.Count
        /// on each call rather than kept as a running count.
        /// </summary>
        private int fieldsCount { get; set; } = 0;

        /// <summary>
        /// One validator instance serves both the MudForm validation of each panel and the async
        /// check in ReadyToSave, so both apply the same rules.
        /// </summary>
        ProjectAreaFieldFormModel.ProjectAreaOwnershipFieldFluentValidator projectAreaFieldValidator = new ProjectAreaFieldFormModel.ProjectAreaOwnershipFieldFluentValidator();

        /// <summary>
        /// Keyed by a field's position in Fields, not by its Id; entries are added in the render
        /// loop and never removed, so state belongs to a position rather than to a particular
        /// field.
        /// </summary>
        private Dictionary<int, bool> isPanelExpanded = new Dictionary<int, bool>();

        /// <summary>
        /// Per-position Save/Cancel enablement, rebuilt by FormChanged each time the child form
        /// reports a change or UpdateField resets the panel.
        /// </summary>
        private Dictionary<int, SaveCancelButtons> isFormChanged = new Dictionary<int, SaveCancelButtons>();

        /// <summary>
        /// Per-position open state of the delete confirmation popover; ToggleOpen keeps at most one
        /// entry true.
        /// </summary>
        private Dictionary<int, bool> popoverKeys = new Dictionary<int, bool>();

        /// <summary>
        /// Holds the child form captured for each position so OnBaseRevertField can clear its
        /// files; an entry stays null until that panel's form has rendered.
        /// </summary>
        private Dictionary<int, ProjectAreaOwnershipFieldForm?> isEditFormRef = new Dictionary<int, ProjectAreaOwnershipFieldForm?>();

        /// <summary>
        /// Opening a popover first closes whichever one is open, so only one confirmation shows at
        /// a time; closing just clears the given index.
        /// </summary>
        private void ToggleOpen(int index, bool isOpen)
        {
            if (isOpen) {
                // FirstOrDefault on key-value pairs returns a default pair (key 0, value false)
                // when nothing is open, and the Value check below keeps that default from being
                // treated as an open popover at index 0.
                var previousOpen = popoverKeys.Where(kvp => kvp.Value).FirstOrDefault();
                if(previousOpen.Value)
                    popoverKeys[previousOpen.Key] = false;
            }
            // The indexer adds the key if it is missing. Calling with true twice for the same
            // index, as the delete button and its wrapper both do, ends in the same state: the
            // second call closes the index, then reopens it.
            popoverKeys[index] = isOpen;
            StateHasChanged();
        }

        /// <summary>
        /// Replaced by the reference captured when the drawer component renders, so Prepare later
        /// acts on the rendered drawer rather than on this initial instance.
        /// </summary>
        private ProjectAreaOwnershipFileUploadDrawer ownershipFileUploadDrawer = new ProjectAreaOwnershipFileUploadDrawer();

        private ProjectAreaPermissionFileUploadDrawer permissionFileUploadDrawer = new ProjectAreaPermissionFileUploadDrawer();

        [Inject] private ISnackbar Toaster { get; set; }

        // Area Unit Helpers
        private bool isAcre = false;
        /// <summary>
        /// With isAcre above, these are set so exactly one is true: OnInitialized picks one from
        /// DisplayUnit and OnAreaUnitClicked always sets one and clears the other. The button
        /// colours and the conversion direction both read them.
        /// </summary>
        private bool isHectar = false;
        /// <summary>
        /// Totals in the current display unit; the reported total is kept unrounded while the
        /// computed total is always rounded to two decimals.
        /// </summary>
        private double totalReportedArea { get; set; }
        private double totalComputedArea { get; set; }


        /// <summary>
        /// Bound two-way to each drawer's Open parameter, so closing a drawer resets its flag and
        /// the next button click toggles it back to true.
        /// </summary>
        private bool viewOwnershipFileUploadDrawer = false;

        private bool viewPermissionFileUploadDrawer = false;

        /// <summary>
        /// The sequence numbers passed to every builder call are fixed literals that Blazor uses to
        /// match old and new render output, so they must stay constant and unique per source
        /// position; inside the panel loop the same numbers repeat on each iteration.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MudGrid>(0);
            builder.AddAttribute(1, "ChildContent", (RenderFragment)(grid =>
            {
                grid.OpenComponent<MudItem>(2);
                grid.AddAttribute(3, "lg", 12);
                grid.AddAttribute(4, "ChildContent", (RenderFragment)(item =>
                {
                    item.OpenComponent<MudText>(5);
                    item.AddAttribute(6, "Typo", Typo.h5);
                    item.AddAttribute(7, "ChildContent", (RenderFragment)(text => text.AddMarkupContent(8, "<b>Project Area Ownership</b>")));
                    item.CloseComponent();
                    item.OpenComponent<MudText>(9);
                    item.AddAttribute(10, "Typo", Typo.subtitle1);
                    item.AddAttribute(11, "Class", "mb-8");
                    item.AddAttribute(12, "ChildContent", (RenderFragment)(text => text.AddMarkupContent(13, "The Property or area within the Property on which the Project will be conducted.")));
                    item.CloseComponent();
                }));
                grid.CloseComponent();

                grid.OpenComponent<MudItem>(14);
                grid.AddAttribute(15, "lg", 12);
                grid.AddAttribute(16, "ChildContent", (RenderFragment)(item =>
                {
                    item.OpenComponent<MudText>(17);
                    item.AddAttribute(18, "Typo", Typo.subtitle1);
                    item.AddAttribute(19, "ChildContent", (RenderFragment)(text => text.AddContent(20, "Farm/Ranch Name")));
                    item.CloseComponent();
                    // Two-way binding: Value shows the model's Name and ValueChanged writes the
                    // typed text straight back into the same model object the parent holds.
                    item.OpenComponent<MudTextField<string>>(21);
                    item.AddAttribute(22, "zaldetor-id", "name_input");
                    item.AddAttribute(23, "Required", IsEditable && IsRequired);
                    item.AddAttribute(24, "Placeholder", "Enter farm/ranch name");
                    item.AddAttribute(25, "Variant", Variant.Text);
                    // The For expression ties this input to the Name property so form validation
                    // messages for that property appear on it.
                    item.AddAttribute(26, "For", (Expression<Func<string>>)(() => ProjectAreaFormModelInput.Name));
                    item.AddAttribute(27, "Disabled", !IsEditable);
                    item.AddAttribute(28, "Value", ProjectAreaFormModelInput.Name);
                    item.AddAttribute(29, "ValueChanged", EventCallback.Factory.Create<string>(this, value => ProjectAreaFormModelInput.Name = value));
                    item.CloseComponent();
                }));
                grid.CloseComponent();

                grid.OpenComponent<MudItem>(30);
                grid.AddAttribute(31, "lg", 6);
                grid.AddAttribute(32, "ChildContent", (RenderFragment)(item =>
                {
                    item.OpenComponent<MudText>(33);
                    item.AddAttribute(34, "Typo", Typo.h6);
                    item.AddAttribute(35, "ChildContent", (RenderFragment)(text => text.AddMarkupContent(36, "<b>Total Area</b>")));
                    item.CloseComponent();
                }));
                grid.CloseComponent();

                grid.OpenComponent<MudItem>(37);
                grid.AddAttribute(38, "lg", 6);
                grid.AddAttribute(39, "Class", "d-flex justify-end pb-0");
                grid.AddAttribute(40, "ChildContent", (RenderFragment)(item =>
                {
                    item.OpenComponent<MudButton>(41);
                    item.AddAttribute(42, "zaldetor-id", "acre_btn");
                    item.AddAttribute(43, "Class", "br-tl pa-2");
                    // The unit buttons are rendered even when not editable; OnAreaUnitClicked is
                    // what ignores the click in that case.
                    item.AddAttribute(44, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnAreaUnitClicked("acre")));
                    item.AddAttribute(45, "DropShadow", false);
                    item.AddAttribute(46, "Variant", Variant.Filled);
                    // Highlights the active unit; the other button keeps the default colour.
                    item.AddAttribute(47, "Color", isAcre ? Color.Primary : Color.Default);
                    item.AddAttribute(48, "ChildContent", (RenderFragment)(text => text.AddContent(49, "acre")));
                    item.CloseComponent();
                    item.OpenComponent<MudButton>(50);
                    item.AddAttribute(51, "zaldetor-id", "hectare_btn");
                    item.AddAttribute(52, "Class", "br-tr pa-2");
                    item.AddAttribute(53, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnAreaUnitClicked("hectare")));
                    item.AddAttribute(54, "DropShadow", false);
                    item.AddAttribute(55, "Variant", Variant.Filled);
                    item.AddAttribute(56, "Color", isHectar ? Color.Primary : Color.Default);
                    item.AddAttribute(57, "ChildContent", (RenderFragment)(text => text.AddContent(58, "hectare")));
                    item.CloseComponent();
                }));
                grid.CloseComponent();

                grid.OpenComponent<MudItem>(59);
                grid.AddAttribute(60, "lg", 6);
                grid.AddAttribute(61, "Class", "pb-0");
                grid.AddAttribute(62, "ChildContent", (RenderFragment)(item =>
                {
                    item.OpenComponent<MudText>(63);
                    item.AddAttribute(64, "Typo", Typo.subtitle1);
                    item.AddAttribute(65, "ChildContent", (RenderFragment)(text => text.AddContent(66, "Total Reported Area")));
                    item.CloseComponent();
                }));
                grid.CloseComponent();

                grid.OpenComponent<MudItem>(67);
                grid.AddAttribute(68, "lg", 6);
                grid.AddAttribute(69, "Class", "d-flex pb-0");
                grid.AddAttribute(70, "ChildContent", (RenderFragment)(item =>
                {
                    item.OpenComponent<MudText>(71);
                    item.AddAttribute(72, "Typo", Typo.subtitle1);
                    item.AddAttribute(73, "ChildContent", (RenderFragment)(text => text.AddContent(74, "Total Computed Area")));
                    item.CloseComponent();
                }));
                grid.CloseComponent();

                grid.OpenComponent<MudItem>(75);
                grid.AddAttribute(76, "lg", 6);
                grid.AddAttribute(77, "Class", "pb-0 pt-1");
                grid.AddAttribute(78, "ChildContent", (RenderFragment)(item =>
                {
                    item.OpenComponent<MudNumericField<double>>(79);
                    item.AddAttribute(80, "zaldetor-id", "total_reported_area_input");
                    item.AddAttribute(81, "Class", "mt-0");
                    item.AddAttribute(82, "Label", "Total reported area");
                    item.AddAttribute(83, "Variant", Variant.Text);
                    // Both totals are read-only displays; they change only through OnInitialized,
                    // the unit conversions and OnReportedAreaChanged.
                    item.AddAttribute(84, "ReadOnly", true);
                    item.AddAttribute(85, "Value", totalReportedArea);
                    item.AddAttribute(86, "ValueChanged", EventCallback.Factory.Create<double>(this, value => totalReportedArea = value));
                    item.CloseComponent();
                }));
                grid.CloseComponent();

                grid.OpenComponent<MudItem>(87);
                grid.AddAttribute(88, "lg", 6);
                grid.AddAttribute(89, "Class", "pb-0 pt-1");
                grid.AddAttribute(90, "ChildContent", (RenderFragment)(item =>
                {
                    item.OpenComponent<MudNumericField<double>>(91);
                    item.AddAttribute(92, "zaldetor-id", "total_computed_area_input");
                    item.AddAttribute(93, "Class", "mt-0");
                    item.AddAttribute(94, "Label", "Total computed Area");
                    item.AddAttribute(95, "Variant", Variant.Text);
                    item.AddAttribute(96, "ReadOnly", true);
                    item.AddAttribute(97, "Value", totalComputedArea);
                    item.AddAttribute(98, "ValueChanged", EventCallback.Factory.Create<double>(this, value => totalComputedArea = value));
                    item.CloseComponent();
                }));
                grid.CloseComponent();

                // Everything in this block, including the field count header and the Add New Field
                // button, exists only while the form is editable.
                if (IsEditable) {
                    grid.OpenComponent<MudItem>(99);
                    grid.AddAttribute(100, "lg", 12);
                    grid.AddAttribute(101, "ChildContent", (RenderFragment)(item =>
                    {
                        item.OpenComponent<MudButton>(102);
                        item.AddAttribute(103, "zaldetor-id", "bulk_upload_project_area_ownership_documents_btn");
                        item.AddAttribute(104, "Variant", Variant.Filled);
                        item.AddAttribute(105, "IconColor", Color.Success);
                        item.AddAttribute(106, "Class", "mt-6");
                        item.AddAttribute(107, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () =>
                        {
                            // Toggles the flag and prepares the drawer with the current model and
                            // page address before it renders open.
                            viewOwnershipFileUploadDrawer = !viewOwnershipFileUploadDrawer;
                            ownershipFileUploadDrawer.Prepare(ProjectAreaFormModelInput, NavigationManager.Uri);
                        }));
                        item.AddAttribute(108, "Color", Color.Success);
                        item.AddAttribute(109, "ChildContent", (RenderFragment)(text => text.AddContent(110, "Bulk Upload Project Area Ownership Documents")));
                        item.CloseComponent();
                    }));
                    grid.CloseComponent();

                    grid.OpenComponent<MudItem>(111);
                    grid.AddAttribute(112, "lg", 12);
                    grid.AddAttribute(113, "ChildContent", (RenderFragment)(item =>
                    {
                        item.OpenComponent<MudButton>(114);
                        item.AddAttribute(115, "zaldetor-id", "bulk_upload_project_area_permission_documents_btn");
                        item.AddAttribute(116, "Variant", Variant.Filled);
                        item.AddAttribute(117, "IconColor", Color.Success);
                        item.AddAttribute(118, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () =>
                        {
                            viewPermissionFileUploadDrawer = !viewPermissionFileUploadDrawer;
                            permissionFileUploadDrawer.Prepare(ProjectAreaFormModelInput, NavigationManager.Uri);
                        }));
                        item.AddAttribute(119, "Color", Color.Success);
                        item.AddAttribute(120, "ChildContent", (RenderFragment)(text => text.AddContent(121, "Bulk Upload Project Area Permission Documents")));
                        item.CloseComponent();
                    }));
                    grid.CloseComponent();

                    grid.OpenComponent<MudItem>(122);
                    grid.AddAttribute(123, "lg", 12);
                    grid.AddAttribute(124, "Class", "spread-content mt-6");
                    grid.AddAttribute(125, "ChildContent", (RenderFragment)(item =>
                    {
                        item.OpenComponent<MudText>(126);
                        item.AddAttribute(127, "Typo", Typo.h6);
                        item.AddAttribute(128, "ChildContent", (RenderFragment)(text =>
                        {
                            text.AddMarkupContent(129, "<b>Fields</b> (Total: ");
                            // Counts fields only in editable mode; the read-only view shows no
                            // total.
                            text.AddContent(130, ProjectAreaFormModelInput.Fields.Count());
                            text.AddContent(131, ")");
                        }));
                        item.CloseComponent();
                    }));
                    grid.CloseComponent();

                    grid.OpenComponent<MudItem>(132);
                    grid.AddAttribute(133, "lg", 12);
                    grid.AddAttribute(134, "Class", "spread-content");
                    grid.AddAttribute(135, "ChildContent", (RenderFragment)(item =>
                    {
                        item.OpenComponent<MudButton>(136);
                        item.AddAttribute(137, "zaldetor-id", "add_new_field_btn");
                        item.AddAttribute(138, "StartIcon", "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M19 13h-6v6h-2v-6H5v-2h6V5h2v6h6v2z\"/>");
                        item.AddAttribute(139, "Class", "mb-4");
                        // AddProjectField mutates Fields directly; the new field stays client-side
                        // until its Save is used.
                        item.AddAttribute(140, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, AddProjectField));
                        item.AddAttribute(141, "Variant", Variant.Outlined);
                        item.AddAttribute(142, "Color", Color.Primary);
                        item.AddAttribute(143, "ChildContent", (RenderFragment)(text => text.AddContent(144, "Add New Field")));
                        item.CloseComponent();
                    }));
                    grid.CloseComponent();
                }

                // With no fields the whole panel list is skipped, so none of the per-position
                // dictionaries get entries.
                if (ProjectAreaFormModelInput.Fields != null && ProjectAreaFormModelInput.Fields.Count > 0) {
                    grid.OpenComponent<MudExpansionPanels>(145);
                    grid.AddAttribute(146, "ChildContent", (RenderFragment)(panels =>
                    {
                        for (var i = 0; i < ProjectAreaFormModelInput.Fields.Count; i++) {
                            // The loop variable is shared across iterations, so each iteration
                            // copies it; the lambdas below run later on click and would otherwise
                            // all see the final loop value.
                            var index = i;
                            // One-based number shown in the panel header and used in the fallback
                            // name, e.g. the third field (index 2) is shown as 3.
                            var count = index + 1;
                            // Ensures every position has state before the markup below reads it by
                            // index; existing entries are kept, so state survives re-renders.
                            if (!isPanelExpanded.ContainsKey(index))
                                isPanelExpanded.Add(index, false);
                            if (!isFormChanged.ContainsKey(index))
                                isFormChanged.Add(index, new SaveCancelButtons(false, false));
                            if (!isEditFormRef.ContainsKey(index))
                                isEditFormRef.Add(index, null);
                            if (!popoverKeys.ContainsKey(index))
                                popoverKeys.Add(index, false);

                            panels.OpenComponent<MudItem>(147);
                            panels.AddAttribute(148, "lg", 12);
                            panels.AddAttribute(149, "ChildContent", (RenderFragment)(item =>
                            {
                                item.OpenComponent<MudDivider>(150);
                                item.CloseComponent();
                            }));
                            panels.CloseComponent();

                            panels.OpenComponent<MudExpansionPanel>(151);
                            panels.AddAttribute(152, "Class", "expansion-panal-bg-color");
                            panels.AddAttribute(153, "Expanded", isPanelExpanded[index]);
                            // Writes the user's expand or collapse back into isPanelExpanded so
                            // the header icon and later renders agree with the panel.
                            panels.AddAttribute(154, "ExpandedChanged", EventCallback.Factory.Create<bool>(this, expanded => ExpandedChanged(expanded, index)));
                            panels.AddAttribute(155, "HideIcon", true);
                            panels.AddAttribute(156, "TitleContent", (RenderFragment)(title =>
                            {
                                title.OpenComponent<MudItem>(157);
                                title.AddAttribute(158, "lg", 12);
                                title.AddAttribute(159, "ChildContent", (RenderFragment)(header =>
                                {
                                    header.OpenElement(160, "div");
                                    header.AddAttribute(161, "class", "spread-content");
                                    header.OpenElement(162, "div");
                                    header.AddAttribute(163, "class", "d-flex align-center");
                                    header.OpenComponent<MudIcon>(164);
                                    header.AddAttribute(165, "Class", "mr-4");
                                    // Chooses between two icons by the panel's expanded state,
                                    // read by position in the dictionary.
                                    header.AddAttribute(166, "Icon", isPanelExpanded.ElementAt(index).Value
                                        ? "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M7 10l5 5 5-5z\"/>"
                                        : "<path d=\"M10 17l5-5-5-5v10z\"/><path d=\"M0 24V0h24v24H0z\" fill=\"none\"/>");
                                    header.CloseComponent();
                                    header.OpenComponent<MudText>(167);
                                    header.AddAttribute(168, "Class", "expansion-header-text-icon");
                                    header.AddAttribute(169, "ChildContent", (RenderFragment)(text => text.AddContent(170, count.ToString())));
                                    header.CloseComponent();
                                    header.OpenComponent<MudText>(171);
                                    header.AddAttribute(172, "Typo", Typo.body1);
                                    header.AddAttribute(173, "Class", "ml-2 mr-2");
                                    // Shows the field's name as stored, which may be empty; only
                                    // the delete prompt substitutes a fallback.
                                    header.AddAttribute(174, "ChildContent", (RenderFragment)(text => text.AddContent(175, ProjectAreaFormModelInput.Fields[index].FieldName)));
                                    header.CloseComponent();
                                    header.CloseElement();

                                    if (IsEditable) {
                                        header.OpenElement(176, "div");
                                        header.AddAttribute(177, "class", "justify-right");

                                        header.OpenComponent<MudTooltip>(178);
                                        header.AddAttribute(179, "Text", "Save");
                                        header.AddAttribute(180, "Arrow", true);
                                        header.AddAttribute(181, "Placement", Placement.End);
                                        header.AddAttribute(182, "ChildContent", (RenderFragment)(tooltip =>
                                        {
                                            tooltip.OpenComponent<MudFab>(183);
                                            tooltip.AddAttribute(184, "zaldetor-id", $"save_{index}_btn");
                                            tooltip.AddAttribute(185, "Class", "w-h-38");
                                            tooltip.AddAttribute(186, "DropShadow", false);
                                            // Save is enabled only when the pair stored by
                                            // FormChanged has Save set; the pair starts as both
                                            // false, so Save is off until the child form reports a
                                            // change.
                                            tooltip.AddAttribute(187, "Disabled", !isFormChanged.ElementAt(index).Value.Save);
                                            // Passes the live field object and its position; the
                                            // parent is expected to persist it and may call
                                            // UpdateField with the same index afterwards.
                                            tooltip.AddAttribute(188, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, async _ => await OnPatchField(ProjectAreaFormModelInput.Fields[index], index)));
                                            tooltip.AddAttribute(189, "Color", Color.Success);
                                            tooltip.AddAttribute(190, "Size", Size.Small);
                                            tooltip.AddAttribute(191, "StartIcon", "<path d=\"M0 0h24v24H0V0z\" fill=\"none\"/><path d=\"M17 3H5c-1.11 0-2 .9-2 2v14c0 1.1.89 2 2 2h14c1.1 0 2-.9 2-2V7l-4-4zm2 16H5V5h11.17L19 7.83V19zm-7-7c-1.66 0-3 1.34-3 3s1.34 3 3 3 3-1.34 3-3-1.34-3-3-3zM6 6h9v4H6z\"/>");
                                            tooltip.CloseComponent();
                                        }));
                                        header.CloseComponent();

                                        header.OpenComponent<MudTooltip>(192);
                                        header.AddAttribute(193, "Text", "Cancel");
                                        header.AddAttribute(194, "Arrow", true);
                                        header.AddAttribute(195, "Placement", Placement.End);
                                        header.AddAttribute(196, "ChildContent", (RenderFragment)(tooltip =>
                                        {
                                            tooltip.OpenComponent<MudFab>(197);
                                            tooltip.AddAttribute(198, "zaldetor-id", $"cancel_{index}_btn");
                                            tooltip.AddAttribute(199, "Class", "w-h-38");
                                            tooltip.AddAttribute(200, "DropShadow", false);
                                            tooltip.AddAttribute(201, "Disabled", !isFormChanged.ElementAt(index).Value.Cancel);
                                            // Reverts through the parent first, then clears files
                                            // the child form is holding for this panel.
                                            tooltip.AddAttribute(202, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, async _ => await OnBaseRevertField(index)));
                                            tooltip.AddAttribute(203, "Color", Color.Warning);
                                            tooltip.AddAttribute(204, "Size", Size.Small);
                                            tooltip.AddAttribute(205, "StartIcon", "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M12 2C6.47 2 2 6.47 2 12s4.47 10 10 10 10-4.47 10-10S17.53 2 12 2zm5 13.59L15.59 17 12 13.41 8.41 17 7 15.59 10.59 12 7 8.41 8.41 7 12 10.59 15.59 7 17 8.41 13.41 12 17 15.59z\"/>");
                                            tooltip.CloseComponent();
                                        }));
                                        header.CloseComponent();

                                        header.OpenElement(206, "div");
                                        header.AddAttribute(207, "class", "d-inline");
                                        // Clicking the wrapper or the button inside it both open
                                        // this panel's confirmation; a single click can reach both
                                        // handlers, which ToggleOpen tolerates.
                                        header.AddAttribute<MouseEventArgs>(208, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, _ => ToggleOpen(index, true)));

                                        header.OpenComponent<MudTooltip>(209);
                                        header.AddAttribute(210, "Text", "Delete");
                                        header.AddAttribute(211, "Arrow", true);
                                        header.AddAttribute(212, "Placement", Placement.End);
                                        header.AddAttribute(213, "ChildContent", (RenderFragment)(tooltip =>
                                        {
                                            tooltip.OpenComponent<MudFab>(214);
                                            tooltip.AddAttribute(215, "zaldetor-id", $"delete_{index}_btn");
                                            tooltip.AddAttribute(216, "Class", "w-h-38");
                                            tooltip.AddAttribute(217, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, _ => ToggleOpen(index, true)));
                                            tooltip.AddAttribute(218, "DropShadow", false);
                                            tooltip.AddAttribute(219, "Color", Color.Error);
                                            tooltip.AddAttribute(220, "Size", Size.Small);
                                            tooltip.AddAttribute(221, "StartIcon", "<path d=\"M0 0h24v24H0V0z\" fill=\"none\"/><path d=\"M6 19c0 1.1.9 2 2 2h8c1.1 0 2-.9 2-2V7H6v12zM8 9h8v10H8V9zm7.5-5l-1-1h-5l-1 1H5v2h14V4h-3.5z\"/>");
                                            tooltip.CloseComponent();
                                        }));
                                        header.CloseComponent();

                                        header.OpenComponent<MudPopover>(222);
                                        header.AddAttribute(223, "Fixed", true);
                                        header.AddAttribute(224, "Style", "width: 300px;");
                                        // Opens from this position's popover flag; ToggleOpen
                                        // guarantees only one panel's confirmation is open.
                                        header.AddAttribute(225, "Open", popoverKeys.ElementAt(index).Value);
                                        header.AddAttribute(226, "AnchorOrigin", Origin.TopCenter);
                                        header.AddAttribute(227, "TransformOrigin", Origin.BottomCenter);
                                        header.AddAttribute(228, "Paper", false);
                                        header.AddAttribute(229, "ChildContent", (RenderFragment)(popover =>
                                        {
                                            popover.OpenComponent<MudPaper>(230);
                                            popover.AddAttribute(231, "Outlined", true);
                                            popover.AddAttribute(232, "Class", "px-4 py-8");
                                            popover.AddAttribute(233, "ChildContent", (RenderFragment)(paper =>
                                            {
                                                paper.OpenComponent<MudText>(234);
                                                paper.AddAttribute(235, "Style", "word-wrap: break-word;");
                                                paper.AddAttribute(236, "ChildContent", (RenderFragment)(text =>
                                                {
                                                    text.OpenElement(237, "b");
                                                    text.AddContent(238, "Are you sure you want to remove \"");
                                                    // Falls back to a numbered label when the field has
                                                    // no name, e.g. an unnamed third field is shown as
                                                    // Project Area 3.
                                                    text.AddContent(239, string.IsNullOrEmpty(ProjectAreaFormModelInput.Fields[index].FieldName) ? $"Project Area {count}" : ProjectAreaFormModelInput.Fields[index].FieldName);
                                                    text.AddContent(240, "\" from the list?");
                                                    text.CloseElement();
                                                }));
                                                paper.CloseComponent();

                                                paper.OpenElement(241, "div");
                                                paper.AddAttribute(242, "class", "d-flex flex-row justify-content-center mt-4");
                                                paper.AddAttribute(243, "style", "gap: 10px;");
                                                paper.OpenComponent<MudButton>(244);
                                                paper.AddAttribute(245, "zaldetor-id", $"yes_{index}_btn");
                                                paper.AddAttribute(246, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () =>
                                                {
                                                    // RemoveProjectField is async void, so the popover
                                                    // is closed as soon as it reaches its first await,
                                                    // without waiting for the parent's delete callback
                                                    // to finish.
                                                    RemoveProjectField(ProjectAreaFormModelInput.Fields[index]);
                                                    ToggleOpen(index, false);
                                                }));
                                                paper.AddAttribute(247, "Variant", Variant.Filled);
                                                paper.AddAttribute(248, "Color", Color.Success);
                                                paper.AddAttribute(249, "ChildContent", (RenderFragment)(text => text.AddMarkupContent(250, "<b>Yes</b>")));
                                                paper.CloseComponent();
                                                paper.OpenComponent<MudButton>(251);
                                                paper.AddAttribute(252, "zaldetor-id", $"no_{index}_btn");
                                                // Declining only closes the popover; the field and
                                                // its state are untouched.
                                                paper.AddAttribute(253, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, _ => ToggleOpen(index, false)));
                                                paper.AddAttribute(254, "Variant", Variant.Filled);
                                                paper.AddAttribute(255, "Color", Color.Error);
                                                paper.AddAttribute(256, "ChildContent", (RenderFragment)(text => text.AddContent(257, "No")));
                                                paper.CloseComponent();
                                                paper.CloseElement();
                                            }));
                                            popover.CloseComponent();
                                        }));
                                        header.CloseComponent();

                                        header.CloseElement();
                                        header.CloseElement();
                                    }
                                    header.CloseElement();
                                }));
                                title.CloseComponent();
                            }));
                            panels.AddAttribute(258, "ChildContent", (RenderFragment)(content =>
                            {
                                content.OpenComponent<MudForm>(259);
                                // Each panel's form validates the field object itself, so edits
                                // made in the child form are checked against the shared validator.
                                content.AddAttribute(260, "Model", (object)ProjectAreaFormModelInput.Fields[index]);
                                content.AddAttribute(261, "Validation", (object)projectAreaFieldValidator.ValidateValue);
                                content.AddAttribute(262, "ChildContent", (RenderFragment)(form =>
                                {
                                    form.OpenComponent<ProjectAreaOwnershipFieldForm>(263);
                                    // Passed as a nullable int to match the child component's
                                    // parameter type.
                                    form.AddAttribute(264, "Index", (int?)index);
                                    form.AddAttribute(265, "ProjectAreaFieldFormInput", ProjectAreaFormModelInput.Fields[index]);
                                    // The child reports reported-area edits so the total can be
                                    // re-summed without converting units.
                                    form.AddAttribute(266, "OnReportedAreaChanged", EventCallback.Factory.Create(this, OnReportedAreaChanged));
                                    form.AddAttribute(267, "IsEditable", IsEditable);
                                    // Any change reported by the child marks this position as
                                    // changed and re-evaluates whether it is ready to save; the
                                    // argument the child passes is ignored.
                                    form.AddAttribute(268, "FormChanged", EventCallback.Factory.Create(this, async (object _) => await FormChanged(true, index)));
                                    // The file path is read at click time, so a path set after
                                    // rendering is still used.
                                    form.AddAttribute(269, "OnDownloadProjectAreaOwnershipDocument", EventCallback.Factory.Create(this, async () => await OnDownloadOwnershipDocument(ProjectAreaFormModelInput.Fields[index].OwnershipDocumentsFilePath)));
                                    form.AddAttribute(270, "OnDownloadProjectAreaPermissionDocument", EventCallback.Factory.Create(this, async () => await OnDownloadPermissionDocument(ProjectAreaFormModelInput.Fields[index].PermissionDocumentsFilePath)));
                                    // Stores the rendered child form for this position;
                                    // OnBaseRevertField reads it back to clear selected files.
                                    form.AddComponentReferenceCapture(271, value => isEditFormRef[index] = (ProjectAreaOwnershipFieldForm)value);
                                    form.CloseComponent();
                                }));
                                content.CloseComponent();
                            }));
                            panels.CloseComponent();
                        }
                    }));
                    grid.CloseComponent();
                }
            }));
            builder.CloseComponent();

            builder.OpenComponent<ProjectAreaOwnershipFileUploadDrawer>(272);
            builder.AddAttribute(273, "IsEditable", IsEditable);
            // The drawer's own argument is ignored; the component's current model is passed on
            // instead.
            builder.AddAttribute(274, "OnUpload", EventCallback.Factory.Create<ProjectAreaFormModel>(this, async () => await OnUploadChanged(ProjectAreaFormModelInput)));
            builder.AddAttribute(275, "Open", viewOwnershipFileUploadDrawer);
            // Keeps the flag in step when the drawer closes itself, so the toggle in the
            // bulk-upload button works on the next click.
            builder.AddAttribute(276, "OpenChanged", EventCallback.Factory.Create<bool>(this, value => viewOwnershipFileUploadDrawer = value));
            // Replaces the field's initial instance with the rendered drawer so the button's
            // Prepare call reaches the component that is shown.
            builder.AddComponentReferenceCapture(277, value => ownershipFileUploadDrawer = (ProjectAreaOwnershipFileUploadDrawer)value);
            builder.CloseComponent();

            builder.OpenComponent<ProjectAreaPermissionFileUploadDrawer>(278);
            builder.AddAttribute(279, "IsEditable", IsEditable);
            builder.AddAttribute(280, "OnUpload", EventCallback.Factory.Create<ProjectAreaFormModel>(this, async () => await OnUploadChanged(ProjectAreaFormModelInput)));
            builder.AddAttribute(281, "Open", viewPermissionFileUploadDrawer);
            builder.AddAttribute(282, "OpenChanged", EventCallback.Factory.Create<bool>(this, value => viewPermissionFileUploadDrawer = value));
            builder.AddComponentReferenceCapture(283, value => permissionFileUploadDrawer = (ProjectAreaPermissionFileUploadDrawer)value);
            builder.CloseComponent();
        }

        protected override void OnInitialized()
        {
            // Any DisplayUnit other than "acre", including null or empty, selects hectares.
            if (ProjectAreaFormModelInput.DisplayUnit == "acre")
                isAcre = true;
            else
                isHectar = true;
            // Totals are summed from the values already stored in the display unit, so no
            // conversion happens here; the computed total is rounded to two decimals, e.g. 12.3456
            // becomes 12.35.
            totalReportedArea = ProjectAreaFormModelInput.Fields.Sum(c => c.ReportedArea);
            totalComputedArea = Math.Round(ProjectAreaFormModelInput.Fields.Sum(c => c.DisplayComputedArea), 2);
        }

        /// <summary>
        /// Returns true for zero or negative values and false for positive ones, e.g. 0 gives true
        /// and 0.5 gives false; NaN compares false and so returns false.
        /// </summary>
        private bool CheckMinValue(double pw)
        {
            if (pw <= 0) {
                return true;
            } else {
                return false;
            }
        }
        /// <summary>
        /// Does nothing when not editable or when the clicked unit is already active, so a repeated
        /// click never converts the values twice.
        /// </summary>
        private void OnAreaUnitClicked(string type)
        {
            if (!IsEditable) {
                return;
            }
            if (type == "acre" && !isAcre) {
                // Each field applies the new unit before the model's DisplayUnit and the flags
                // change; the two Calculate methods then read the flags to choose the conversion
                // direction.
                ProjectAreaFormModelInput.Fields.ForEach(f => f.ApplyDisplayUnit("acre"));
                ProjectAreaFormModelInput.DisplayUnit = "acre";
                isAcre = true;
                isHectar = false;
                CalculateReportedArea();
                CalculateComputedArea();
            } else if (type == "hectare" && !isHectar) {
                ProjectAreaFormModelInput.Fields.ForEach(f => f.ApplyDisplayUnit("hectare"));
                ProjectAreaFormModelInput.DisplayUnit = "hectare";
                isAcre = false;
                isHectar = true;
                CalculateReportedArea();
                CalculateComputedArea();
            }
            // Re-renders in every case that is editable, including a click on the already active
            // unit.
            StateHasChanged();
        }

        /// <summary>
        /// Names the new field from the count of fields, not from existing names: with three fields
        /// the new one is "New Field 4", and after a removal a name can repeat an existing one.
        /// </summary>
        public void AddProjectField()
        {
            fieldsCount = ProjectAreaFormModelInput.Fields.Count;
            fieldsCount = fieldsCount + 1;
            // A fresh GUID string gives the field an Id; its other values are the model's
            // defaults.
            ProjectAreaFormModelInput.Fields.Add(new ProjectAreaFieldFormModel() { Id = Guid.NewGuid().ToString(), FieldName = "New Field " + fieldsCount });
            StateHasChanged();
            // Expands only the last panel, which is the new field, and collapses all others; the
            // indexer adds the new position's entry if the render loop has not yet done so.
            for (var i = 0; i < ProjectAreaFormModelInput.Fields.Count; i++) {
                ExpandedChanged(i + 1 == ProjectAreaFormModelInput.Fields.Count, i);
            }
            StateHasChanged();
        }

        /// <summary>
        /// Refuses to remove the last remaining field and shows an error instead, so Fields never
        /// becomes empty through this method.
        /// </summary>
        public async void RemoveProjectField(ProjectAreaFieldFormModel model)
        {
            if (ProjectAreaFormModelInput.Fields.Count > 1) {
                fieldsCount = ProjectAreaFormModelInput.Fields.Count;
                fieldsCount = fieldsCount - 1;
                if (fieldsCount == 0 || fieldsCount == -1)
                    fieldsCount = 0;
                // List.Remove takes out the first matching item and returns false without change
                // if the model is not in the list.
                var removedIndex = ProjectAreaFormModelInput.Fields.IndexOf(model);
                ProjectAreaFormModelInput.Fields.Remove(model);
                if (removedIndex >= 0) {
                    isPanelExpanded.ShiftDown(removedIndex);
                    isFormChanged.ShiftDown(removedIndex);
                    popoverKeys.ShiftDown(removedIndex);
                    // Rendered child forms stay in place by position, so only the last one goes.
                    isEditFormRef.Remove(fieldsCount);
                }
                // The parent is notified after the removal with the whole model; per-position
                // state for later panels has been moved down one position to follow the shifted
                // fields.
                await OnDeleteProjectAreaField.InvokeAsync(ProjectAreaFormModelInput);
            } else {
                Toaster.Add("At least one field should be present for the project.", Severity.Error);
            }
        }

        /// <summary>
        /// Sums every field's reported area, then converts both that sum and each field's value in
        /// the direction of the unit just selected: to acres when isAcre is set, to hectares when
        /// isHectar is set. Only one branch runs because the flags are exclusive.
        /// </summary>
        public void CalculateReportedArea()
        {
            var totalReportedAreaHectare = ProjectAreaFormModelInput.Fields.Sum(c => c.ReportedArea);
            if (isAcre) {
                totalReportedArea = AreaUnitConverter.HectareToAcre(totalReportedAreaHectare);
                ProjectAreaFormModelInput.Fields.ForEach(c => c.ReportedArea = AreaUnitConverter.HectareToAcre(c.ReportedArea));
            }
            if (isHectar) {
                totalReportedArea = AreaUnitConverter.AcreToHectare(totalReportedAreaHectare);
                ProjectAreaFormModelInput.Fields.ForEach(c => c.ReportedArea = AreaUnitConverter.AcreToHectare(c.ReportedArea));
            }
        }

        /// <summary>
        /// Re-sums reported areas already in the display unit after a child form edit; no
        /// conversion or rounding is applied.
        /// </summary>
        public void OnReportedAreaChanged()
        {
            totalReportedArea = ProjectAreaFormModelInput.Fields.Sum(c => c.ReportedArea);
        }

        /// <summary>
        /// Same pattern as CalculateReportedArea for computed areas, but only the total is rounded
        /// to two decimals; each field keeps its unrounded converted value.
        /// </summary>
        public void CalculateComputedArea()
        {
            var totalComputedAreaAcresHectare = ProjectAreaFormModelInput.Fields.Sum(c => c.DisplayComputedArea);
            if (isAcre) {
                totalComputedArea = Math.Round(AreaUnitConverter.HectareToAcre(totalComputedAreaAcresHectare), 2);
                ProjectAreaFormModelInput.Fields.ForEach(c => c.DisplayComputedArea = AreaUnitConverter.HectareToAcre(c.DisplayComputedArea));
            }
            if (isHectar) {
                totalComputedArea = Math.Round(AreaUnitConverter.AcreToHectare(totalComputedAreaAcresHectare), 2);
                ProjectAreaFormModelInput.Fields.ForEach(c => c.DisplayComputedArea = AreaUnitConverter.AcreToHectare(c.DisplayComputedArea));
            }
        }

        /// <summary>
        /// Forwards the path to the parent; if the parent did not bind the callback, invoking it
        /// does nothing.
        /// </summary>
        private async Task OnDownloadOwnershipDocument(string filePath)
        {
            await OnDownloadProjectAreaOwnershipDocument.InvokeAsync(filePath);
        }

        private async Task OnDownloadPermissionDocument(string filePath)
        {
            await OnDownloadProjectAreaPermissionDocument.InvokeAsync(filePath);
        }

        /// <summary>
        /// Stores the new expanded state for the position; the re-render that follows an event
        /// callback picks it up.
        /// </summary>
        private void ExpandedChanged(bool newVal, int index)
        {
            isPanelExpanded[index] = newVal;
        }

        /// <summary>
        /// Builds the Save/Cancel pair from the change flag and the save-readiness check. For
        /// example, an edited field with no ownership document gives (true, false); UpdateField
        /// passes false, which always gives (false, false).
        /// </summary>
        private async Task FormChanged(bool newVal, int index)
        {
            bool ready = await ReadyToSave(index);
            // A reset (newVal false) always forces readiness off, even for a field that would pass
            // validation.
            if (!newVal && ready) ready = false;
            isFormChanged[index] = new SaveCancelButtons(newVal, ready);
        }

        /// <summary>
        /// A field is ready only if it has an ownership document, either a newly chosen file or a
        /// stored path, and the shared validator finds it valid; the document check runs first and
        /// skips validation when it fails.
        /// </summary>
        private async Task<bool> ReadyToSave(int index)
        {
            if (ProjectAreaFormModelInput.Fields[index].OwnershipDocumentsFile == null && String.IsNullOrEmpty(ProjectAreaFormModelInput.Fields[index].OwnershipDocumentsFilePath)) {
                return false;
            }
            var validationResult = await projectAreaFieldValidator.ValidateAsync(ProjectAreaFormModelInput.Fields[index]);
            if (!validationResult.IsValid)
                return false;
            return true;
        }

        /// <summary>
        /// Lets the parent reset a panel after saving or reverting and optionally drop the field;
        /// index must be a valid position, since FormChanged reads Fields[index] before any
        /// removal.
        /// </summary>
        public async Task UpdateField(int index, bool delete = false)
        {
            // The reset happens before the removal, while the field at this position still exists
            // for ReadyToSave to read.
            await FormChanged(false, index);
            if (delete)
                ProjectAreaFormModelInput.Fields.Remove(ProjectAreaFormModelInput.Fields.ElementAtOrDefault(index));
        }

        /// <summary>
        /// Reverts through the parent, then clears the child form's files; both a missing
        /// dictionary entry and a form not yet rendered yield a null form, so clearing is skipped.
        /// </summary>
        private async Task OnBaseRevertField(int index)
        {
            await OnRevertField(ProjectAreaFormModelInput.Fields[index], index);
            var editForm = isEditFormRef.ElementAtOrDefault(index).Value;
            if (editForm != null)
            {
                editForm.ClearFiles();
            }
        }
        /// <summary>
        /// Replaces the component's model with the given one, which from the drawers is the same
        /// instance, then notifies the parent; the totals are not recalculated here.
        /// </summary>
        public async Task OnUploadChanged(ProjectAreaFormModel projectAreaFormModel)
        {
            ProjectAreaFormModelInput = projectAreaFormModel;
            await OnUploadOwnershipDocuments.InvokeAsync(projectAreaFormModel);
        }
    }
}
