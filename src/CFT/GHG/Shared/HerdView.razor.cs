/*
 * Code-behind for a Blazor dialog component that edits one herd section, with the beef and dairy
 * form data it belongs to passed in as parameters. Entering an animal count above zero stores it
 * on the section and adds a grazing entry for the section's phase to both forms. Removal is handed
 * to the parent through a callback.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Components;

namespace Zaldetor.Web.UI.Commons.Client.CFT.GHG.Shared;

public partial class HerdView : CommonDialogComponent
{
    [Parameter]
    public int Index { get; set; }

    [Parameter]
    public Zaldetor.Web.UI.Commons.Client.CFT.Models.Beefs.BeefDataFormModel BeefData { get; set; } = new();

    [Parameter]
    public Zaldetor.Web.UI.Commons.Client.CFT.Models.Dairys.DairyDataFormModel DairyData { get; set; } = new();

    [Parameter]
    public Zaldetor.Web.UI.Commons.Client.CFT.Models.Misc.HerdSectionFormModel HerdSection { get; set; } = new();

    [Parameter]
    public Zaldetor.Web.UI.Commons.Client.CFT.Misc.GHGEnums GHGType { get; set; } = Zaldetor.Web.UI.Commons.Client.CFT.Misc.GHGEnums.Dairy;

    [Parameter]
    public bool IsEditable { get; set; } = true;

    [Parameter]
    public EventCallback<Zaldetor.Web.UI.Commons.Client.CFT.Models.Misc.HerdSectionFormModel> OnRemoveAction { get; set; }

    [Parameter]
    public List<string> SelectedPhases { get; set; } = new();

    private void OnAddAnimal(int animal)
    {
        // Zero or negative counts are ignored, so the section and both grazing lists stay
        // unchanged.
        if (animal > 0)
        {
            this.HerdSection.animals = animal;
            // Phases already present get no new entry. For example, if beef grazing already lists
            // "calves", another count for that phase adds nothing.
            List<string> selectedPhases = this.BeefData.grazing.Select(c => c.herd_section).ToList();
            if (this.BeefData.grazing == null || !selectedPhases.Contains(this.HerdSection.phase))
            {
                this.BeefData.grazing.Add(new()
                {
                    herd_section = this.HerdSection.phase
                });
            }

            // The dairy list is updated in the same way whatever GHGType is set to.
            selectedPhases = this.DairyData.grazing.Select(c => c.herd_section).ToList();
            if (this.DairyData.grazing == null || !selectedPhases.Contains(this.HerdSection.phase))
            {
                this.DairyData.grazing.Add(new()
                {
                    herd_section = this.HerdSection.phase
                });
            }
        }
    }

    public async void OnRemovedHerd()
    {
        // The section object itself is passed, so the parent can tell which section to remove.
        await this.OnRemoveAction.InvokeAsync(this.HerdSection);
    }
}
