/*
 * Keeps the monitoring entries on the bound input model and the per-index UI state for their
 * panels and popovers. Adding appends a blank entry and removing deletes the given one. Both first
 * refresh a block count from the entry count and set or clear a remove flag. ToggleOpen closes any
 * other open popover before opening one, so at most one stays open.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Zaldetor.Web.UI.Commons.Client.Forms.Projects.PDRP.Model;

namespace Zaldetor.Web.UI.Commons.Client.Forms.Projects.PDRP
{
    public partial class ProjectActivityMonitoringForm : ComponentBase
    {
        /// <summary>
        /// Keyed by entry index and written only by ExpandedChanged, so an index that has never
        /// been toggled has no key here.
        /// </summary>
        private Dictionary<int, bool> isPanelExpanded = new Dictionary<int, bool>();
        [Parameter]
        public bool IsEditable { get; set; } = true;
        [Parameter]
        public ProjectActivityMonitoringFormModel ProjectActivityMonitoringInput { get; set; } = new();
        private bool isOpen;
        private Dictionary<int, bool> popoverKeys = new Dictionary<int, bool>();
        private int indexValue { get; set; }

        private void ToggleOpen(int index, bool isOpen)
        {
            if (isOpen)
            {
                // With no open popover, FirstOrDefault returns a default pair whose Value is
                // false, so the check below skips it.
                var currentlyOpenPopover = popoverKeys.Where(kvp => kvp.Value).FirstOrDefault();
                if (currentlyOpenPopover.Value) popoverKeys[currentlyOpenPopover.Key] = false;
            }
            popoverKeys[index] = isOpen;
            StateHasChanged();
        }

        private int projectActivityMonitoringEntryBlockCount { get; set; }

        private bool isRemoveButtonClicked { get; set; }
        private ProjectActivityMonitoringEntryFormModel.ProjectActivityMonitoringEntryFluentValidator projectActivityMonitoringEntryValidator = new ProjectActivityMonitoringEntryFormModel.ProjectActivityMonitoringEntryFluentValidator();


        /// <summary>
        /// Removes ProjectActivityMonitoringEntryFromModel from the entires
        /// </summary>
        public void RemoveProjectActivityMonitoringEntry(ProjectActivityMonitoringEntryFormModel projectActivityMonitoringEntryFromModel)
        {
            // The count is read before the removal, so one entry gives 0 and sets the flag, while
            // an already empty list gives -1 and is clamped to 0.
            projectActivityMonitoringEntryBlockCount = ProjectActivityMonitoringInput.Entries.Count;
            projectActivityMonitoringEntryBlockCount -= 1;
            if (projectActivityMonitoringEntryBlockCount == 0 || projectActivityMonitoringEntryBlockCount == -1)
            {
                projectActivityMonitoringEntryBlockCount = 0;
                isRemoveButtonClicked = true;
            }
            ProjectActivityMonitoringInput.Entries.Remove(projectActivityMonitoringEntryFromModel);
        }

        /// <summary>
        /// Adds an empty ProjectActivityMonitoringEntryFormModel to the entires
        /// </summary>
        public void AddProjectActivityMonitoring()
        {
            projectActivityMonitoringEntryBlockCount = ProjectActivityMonitoringInput.Entries.Count;
            projectActivityMonitoringEntryBlockCount += 1;
            // Adding an entry clears the flag that removing the last entry set.
            isRemoveButtonClicked = false;
            ProjectActivityMonitoringInput.Entries.Add(new ProjectActivityMonitoringEntryFormModel());
        }
        private void ExpandedChanged(bool newVal, int index)
        {
            isPanelExpanded[index] = newVal;
        }
    }
}
