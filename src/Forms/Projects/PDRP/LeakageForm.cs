/*
 * Renders an editable list of leakage entries from the LeakageInput parameter as a Blazor
 * component built directly with RenderTreeBuilder on MudBlazor components. BuildRenderTree lays
 * out a header, an optional add button and one expansion panel per entry. BuildPanelTitle and
 * BuildRemoveConfirmation fill each panel's title and its delete-confirmation popover, and each
 * panel body hosts a LeakageEntityForm checked by a shared validator. Two dictionaries keyed by
 * entry position hold per-panel expanded and popover-open flags: rendering seeds them, and
 * ExpandedChanged and ToggleOpen update them. AddLeakage and RemoveLeakageEntry change the entry
 * collection directly, and the next render reflects the change.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;
using System.Collections.Generic;
using System.Linq;
using Zaldetor.Web.UI.Commons.Client.Forms.Projects.PDRP.Model;

namespace Zaldetor.Web.UI.Commons.Client.Forms.Projects.PDRP
{
    public class LeakageForm : ComponentBase
    {
        /// <summary>
        /// SVG path markup passed as the Icon or StartIcon of MudBlazor components: the add button,
        /// the chevron for an expanded or collapsed panel, and the delete button.
        /// </summary>
        private const string AddIcon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M19 13h-6v6h-2v-6H5v-2h6V5h2v6h6v2z\"/>";
        private const string ExpandedIcon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M7 10l5 5 5-5z\"/>";
        private const string CollapsedIcon = "<path d=\"M10 17l5-5-5-5v10z\"/><path d=\"M0 24V0h24v24H0z\" fill=\"none\"/>";
        private const string DeleteIcon = "<path d=\"M0 0h24v24H0V0z\" fill=\"none\"/><path d=\"M6 19c0 1.1.9 2 2 2h8c1.1 0 2-.9 2-2V7H6v12zM8 9h8v10H8V9zm7.5-5l-1-1h-5l-1 1H5v2h14V4h-3.5z\"/>";

        private bool isOpen = false;
        private int indexValue { get; set; }
        private int leakageEntryBlockCount { get; set; }
        private bool isRemoveButtonClicked { get; set; }

        /// <summary>
        /// Every sequence number is a fixed literal so Blazor's diff can line up frames between
        /// renders; keep them constant when editing, including the ones inside nested fragments.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MudGrid>(0);
            builder.AddAttribute(1, "ChildContent", (RenderFragment)(grid =>
            {
                grid.OpenComponent<MudItem>(2);
                grid.AddAttribute(3, "lg", 12);
                grid.AddAttribute(4, "ChildContent", (RenderFragment)(headerItem =>
                {
                    headerItem.OpenComponent<MudText>(5);
                    headerItem.AddAttribute(6, "Typo", Typo.h5);
                    headerItem.AddAttribute(7, "ChildContent", (RenderFragment)(headerText => headerText.AddMarkupContent(8, "<b>Leakage</b>")));
                    headerItem.CloseComponent();
                }));
                grid.CloseComponent();

                // The add button appears only when IsEditable. Its click goes through an
                // EventCallback bound to this component, so the component re-renders after
                // AddLeakage and shows the new panel.
                if (IsEditable)
                {
                    grid.OpenComponent<MudItem>(9);
                    grid.AddAttribute(10, "lg", 12);
                    grid.AddAttribute(11, "Class", "justify-start");
                    grid.AddAttribute(12, "ChildContent", (RenderFragment)(buttonItem =>
                    {
                        buttonItem.OpenComponent<MudButton>(13);
                        buttonItem.AddAttribute(14, "zaldetor-id", "add_leakage_btn");
                        buttonItem.AddAttribute(15, "StartIcon", AddIcon);
                        buttonItem.AddAttribute(16, "Class", "mb-4");
                        buttonItem.AddAttribute(17, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, AddLeakage));
                        buttonItem.AddAttribute(18, "Variant", Variant.Outlined);
                        buttonItem.AddAttribute(19, "Color", Color.Primary);
                        buttonItem.AddAttribute(20, "ChildContent", (RenderFragment)(buttonText => buttonText.AddContent(21, "Add Leakage")));
                        buttonItem.CloseComponent();
                    }));
                    grid.CloseComponent();
                }

                // With a null or empty Entries no panels render and neither dictionary is touched.
                if (LeakageInput.Entries != null && LeakageInput.Entries.Count > 0)
                {
                    grid.OpenComponent<MudExpansionPanels>(22);
                    grid.AddAttribute(23, "ChildContent", (RenderFragment)(panels =>
                    {
                        for (int i = 0; i < LeakageInput.Entries.Count; i++)
                        {
                            // A C# for-loop variable is shared across iterations, so lambdas
                            // capturing i directly would all see its final value (Count) when they
                            // run later and would index past the end of Entries. The copy gives
                            // each panel its own position.
                            int index = i;
                            int count = index + 1;

                            // Each position gets false flags the first time it renders, before
                            // BuildPanelTitle reads them by position. For example, a first render
                            // with 2 entries adds keys 0 and 1, and a render after AddLeakage adds
                            // key 2. Keys are never removed, so after a removal the dictionaries
                            // hold more pairs than there are entries.
                            if (!isPanelExpanded.ContainsKey(index))
                            {
                                isPanelExpanded.Add(index, false);
                            }

                            if (!popoverKeys.ContainsKey(index))
                            {
                                popoverKeys.Add(index, false);
                            }

                            panels.OpenComponent<MudItem>(24);
                            panels.AddAttribute(25, "lg", 12);
                            panels.AddAttribute(26, "ChildContent", (RenderFragment)(dividerItem =>
                            {
                                dividerItem.OpenComponent<MudDivider>(27);
                                dividerItem.CloseComponent();
                            }));
                            panels.CloseComponent();

                            panels.OpenComponent<MudExpansionPanel>(28);
                            panels.AddAttribute(29, "Class", "expansion-panal-bg-color");
                            // HideIcon suppresses the panel's own icon; the title draws its own
                            // chevron from isPanelExpanded, which this callback keeps in step with
                            // the panel.
                            panels.AddAttribute(30, "ExpandedChanged", EventCallback.Factory.Create<bool>(this, expanded => ExpandedChanged(expanded, index)));
                            panels.AddAttribute(31, "HideIcon", true);
                            panels.AddAttribute(32, "TitleContent", (RenderFragment)(title => BuildPanelTitle(title, index, count)));
                            panels.AddAttribute(108, "ChildContent", (RenderFragment)(panelContent =>
                            {
                                panelContent.OpenComponent<MudForm>(109);
                                // Model and Validation point the MudForm at this entry and at the
                                // shared validator's ValidateValue method. The entry and the
                                // IsEditable flag are also passed to LeakageEntityForm.
                                panelContent.AddAttribute(110, "Model", (object)LeakageInput.Entries[index]);
                                panelContent.AddAttribute(111, "Validation", (object)leakageEntryValidator.ValidateValue);
                                panelContent.AddAttribute(112, "ChildContent", (RenderFragment)(form =>
                                {
                                    form.OpenComponent<LeakageEntityForm>(113);
                                    form.AddAttribute(114, "LeakageEntry", LeakageInput.Entries[index]);
                                    form.AddAttribute(115, "IsEditable", IsEditable);
                                    form.CloseComponent();
                                }));
                                panelContent.CloseComponent();
                            }));
                            panels.CloseComponent();
                        }
                    }));
                    grid.CloseComponent();
                }
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Builds one panel header. It shows a chevron from the expanded flag, the one-based count
        /// (position 0 shows "1"), and the entry's Name. In editable mode it adds a delete button
        /// with an anchored confirmation popover.
        /// </summary>
        private void BuildPanelTitle(RenderTreeBuilder title, int index, int count)
        {
            title.OpenComponent<MudItem>(33);
            title.AddAttribute(34, "lg", 12);
            title.AddAttribute(35, "ChildContent", (RenderFragment)(titleItem =>
            {
                titleItem.OpenElement(36, "div");
                titleItem.AddAttribute(37, "class", "spread-content");

                titleItem.OpenElement(38, "div");
                titleItem.AddAttribute(39, "class", "d-flex align-center");

                titleItem.OpenComponent<MudIcon>(40);
                titleItem.AddAttribute(41, "Class", "mr-4");
                // ElementAt reads the pair at position index in the dictionary's enumeration, not
                // the value stored under key index. BuildRenderTree adds keys 0, 1, 2 and so on in
                // that order, and this position lookup follows that order.
                titleItem.AddAttribute(42, "Icon", isPanelExpanded.ElementAt(index).Value ? ExpandedIcon : CollapsedIcon);
                titleItem.CloseComponent();

                titleItem.OpenComponent<MudText>(44);
                titleItem.AddAttribute(45, "Class", "expansion-header-text-icon");
                titleItem.AddAttribute(46, "ChildContent", (RenderFragment)(numberText => numberText.AddContent(47, count.ToString())));
                titleItem.CloseComponent();

                titleItem.OpenComponent<MudText>(49);
                titleItem.AddAttribute(50, "Typo", Typo.body1);
                titleItem.AddAttribute(51, "Class", "ml-2 mr-2");
                titleItem.AddAttribute(52, "ChildContent", (RenderFragment)(nameText => nameText.AddContent(53, LeakageInput.Entries[index].Name)));
                titleItem.CloseComponent();

                titleItem.CloseElement();

                if (IsEditable)
                {
                    titleItem.OpenElement(54, "div");
                    titleItem.AddAttribute(55, "class", "d-inline");

                    titleItem.OpenComponent<MudTooltip>(56);
                    titleItem.AddAttribute(57, "Text", "Delete");
                    titleItem.AddAttribute(58, "Arrow", true);
                    titleItem.AddAttribute(59, "Placement", Placement.End);
                    titleItem.AddAttribute(60, "ChildContent", (RenderFragment)(tooltip =>
                    {
                        tooltip.OpenComponent<MudFab>(61);
                        tooltip.AddAttribute(62, "zaldetor-id", $"delete_{index}_btn");
                        tooltip.AddAttribute(63, "Class", "w-h-38");
                        // Delete only opens the confirmation popover; the entry is removed only
                        // when Yes is chosen.
                        tooltip.AddAttribute(64, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, _ => ToggleOpen(index, true)));
                        tooltip.AddAttribute(65, "DropShadow", false);
                        tooltip.AddAttribute(66, "Color", Color.Error);
                        tooltip.AddAttribute(67, "Size", Size.Small);
                        tooltip.AddAttribute(68, "StartIcon", DeleteIcon);
                        tooltip.CloseComponent();
                    }));
                    titleItem.CloseComponent();

                    titleItem.OpenComponent<MudPopover>(70);
                    titleItem.AddAttribute(71, "Fixed", true);
                    titleItem.AddAttribute(72, "Style", "width: 300px;");
                    // Popover visibility comes solely from popoverKeys, so showing or hiding it
                    // means going through ToggleOpen.
                    titleItem.AddAttribute(73, "Open", popoverKeys.ElementAt(index).Value);
                    titleItem.AddAttribute(74, "AnchorOrigin", Origin.TopCenter);
                    titleItem.AddAttribute(75, "TransformOrigin", Origin.BottomCenter);
                    titleItem.AddAttribute(76, "Paper", false);
                    titleItem.AddAttribute(77, "ChildContent", (RenderFragment)(popover => BuildRemoveConfirmation(popover, index)));
                    titleItem.CloseComponent();

                    titleItem.CloseElement();
                }

                titleItem.CloseElement();
            }));
            title.CloseComponent();
        }

        /// <summary>
        /// Builds the confirmation body: a bold question naming the entry, a Yes button that
        /// removes the entry and closes the popover, and a No button that only closes it.
        /// </summary>
        private void BuildRemoveConfirmation(RenderTreeBuilder popover, int index)
        {
            popover.OpenComponent<MudPaper>(78);
            popover.AddAttribute(79, "Outlined", true);
            popover.AddAttribute(80, "Class", "px-4 py-8");
            popover.AddAttribute(81, "ChildContent", (RenderFragment)(paper =>
            {
                paper.OpenComponent<MudText>(82);
                paper.AddAttribute(83, "Style", "word-wrap: break-word;");
                paper.AddAttribute(84, "ChildContent", (RenderFragment)(question =>
                {
                    question.OpenElement(85, "b");
                    question.AddContent(86, "Are you sure you want to remove \"");
                    question.AddContent(87, LeakageInput.Entries[index].Name);
                    question.AddContent(88, "\" from the list?");
                    question.CloseElement();
                }));
                paper.CloseComponent();

                paper.OpenElement(90, "div");
                paper.AddAttribute(91, "class", "d-flex flex-row justify-content-center mt-4");
                paper.AddAttribute(92, "style", "gap: 10px;");

                paper.OpenComponent<MudButton>(93);
                paper.AddAttribute(94, "zaldetor-id", $"yes_{index}_btn");
                // The entry is removed first and the popover closed second. After Remove, the
                // entry that was at index + 1 now sits at index, and resetting popoverKeys[index]
                // to false keeps that entry's popover from showing as open.
                paper.AddAttribute(95, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () =>
                {
                    RemoveLeakageEntry(LeakageInput.Entries[index]);
                    ToggleOpen(index, false);
                }));
                paper.AddAttribute(96, "Variant", Variant.Filled);
                paper.AddAttribute(97, "Color", Color.Success);
                paper.AddAttribute(98, "ChildContent", (RenderFragment)(yesText => yesText.AddMarkupContent(99, "<b>Yes</b>")));
                paper.CloseComponent();

                paper.OpenComponent<MudButton>(101);
                paper.AddAttribute(102, "zaldetor-id", $"no_{index}_btn");
                paper.AddAttribute(103, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, _ => ToggleOpen(index, false)));
                paper.AddAttribute(104, "Variant", Variant.Filled);
                paper.AddAttribute(105, "Color", Color.Error);
                paper.AddAttribute(106, "ChildContent", (RenderFragment)(noText => noText.AddContent(107, "No")));
                paper.CloseComponent();

                paper.CloseElement();
            }));
            popover.CloseComponent();
        }

        /// <summary>
        /// Opens or closes the delete popover at index and keeps at most one open. When opening,
        /// the first pair whose value is true is cleared first. If none is true, FirstOrDefault
        /// yields a default pair whose Value is false, so nothing is cleared. For example, with
        /// popover 2 open, clicking delete on entry 0 sets key 2 to false and key 0 to true. The
        /// indexer assignment adds the key if it is missing, and StateHasChanged requests a
        /// re-render.
        /// </summary>
        void ToggleOpen(int index, bool isOpen)
        {
            if (isOpen)
            {
                // check if there is a popover in the dictionary that's set to true, if yes, set its value to false
                var res = popoverKeys.Where(kvp => kvp.Value == true).FirstOrDefault();
                if (res.Value == true)
                {
                    popoverKeys[res.Key] = false;
                }
            }

            popoverKeys[index] = isOpen;
            StateHasChanged();
        }

        /// <summary>
        /// Stores Count minus one in leakageEntryBlockCount. When that result is 0 or -1, it clamps
        /// it to 0 and sets isRemoveButtonClicked. For example, 3 entries give 2, a single entry
        /// gives 0 with the flag set, and an empty collection gives -1, which becomes 0. The given
        /// model is then removed from Entries.
        /// </summary>
        public void RemoveLeakageEntry(LeakageEntryFormModel leakageEntryFromModel)
        {
            leakageEntryBlockCount = LeakageInput.Entries.Count;
            leakageEntryBlockCount -= 1;
            if (leakageEntryBlockCount == 0 || leakageEntryBlockCount == -1)
            {
                leakageEntryBlockCount = 0;
                isRemoveButtonClicked = true;
            }

            this.LeakageInput.Entries.Remove(leakageEntryFromModel);
        }

        /// <summary>
        /// Mirrors RemoveLeakageEntry: it stores Count plus one, clears isRemoveButtonClicked and
        /// appends a blank LeakageEntryFormModel. The new panel starts collapsed with its popover
        /// closed because rendering seeds false flags for its position.
        /// </summary>
        public void AddLeakage()
        {
            this.leakageEntryBlockCount = LeakageInput.Entries.Count;

            leakageEntryBlockCount += 1;
            isRemoveButtonClicked = false;

            this.LeakageInput.Entries.Add(new LeakageEntryFormModel());
        }

        /// <summary>
        /// When false, the add button and the delete controls are not rendered, and each
        /// LeakageEntityForm receives false.
        /// </summary>
        [Parameter] public bool IsEditable { get; set; } = true;


        /// <summary>
        /// Defaults to a new model so rendering and the handlers always have an object to read.
        /// Entries itself is checked for null only in BuildRenderTree.
        /// </summary>
        [Parameter] public LeakageFormModel LeakageInput { get; set; } = new LeakageFormModel();

        /// <summary>
        /// Both dictionaries are keyed by entry position and filled during rendering:
        /// isPanelExpanded picks each title's chevron, and popoverKeys decides which delete popover
        /// is open.
        /// </summary>
        private Dictionary<int, bool> isPanelExpanded = new Dictionary<int, bool>();
        private Dictionary<int, bool> popoverKeys = new Dictionary<int, bool>();

        /// <summary>
        /// Each panel calls this with its captured position. The callback's re-render then draws
        /// the updated chevron in that panel's title.
        /// </summary>
        private void ExpandedChanged(bool newVal, int index)
        {
            isPanelExpanded[index] = newVal;
        }

        /// <summary>
        /// A single validator instance serves every entry's MudForm.
        /// </summary>
        private LeakageEntryFormModel.LeakageEntryFluentValidator leakageEntryValidator = new LeakageEntryFormModel.LeakageEntryFluentValidator();
    }
}
