/*
 * Edits one herd section's portion of livestock data that is shared across sections, tying
 * grazing, feed component and manure rows to that section through HerdSection.phase. OnInitialized
 * reads the has_grazing flag from the section's existing grazing entry, if there is one.
 * ShowGrazing then keeps the grazing list in step with the toggle. The add handlers tag new rows
 * with the phase. The remove handlers drop a given row and request a re-render.
 */
using Zaldetor.Web.UI.Commons.Client.CFT.Models.Livestocks;
using Zaldetor.Web.UI.Commons.Client.CFT.Models.Misc;
using GrazingFormModel = Zaldetor.Web.UI.Commons.Client.CFT.Models.Livestocks.GrazingFormModel;
using Microsoft.AspNetCore.Components;

namespace Zaldetor.Web.UI.Commons.Client.CFT.GHG.Livestock;

public partial class HerdAndFeedView
{
    /// <summary>
    /// Stays false unless a matching grazing entry sets it at initialization or ShowGrazing sets
    /// it.
    /// </summary>
    bool has_grazing;

    [Parameter]
    public LivestockDataFormModel LivestockData { get; set; } = new LivestockDataFormModel();

    [Parameter]
    public bool IsEditable { get; set; } = true;

    [Parameter]
    public HerdSectionsFormModel HerdSection { get; set; } = new HerdSectionsFormModel();

    public void ShowGrazing(bool value)
    {
        has_grazing = value;
        // Turning grazing off removes only the first entry whose herd_section matches this phase.
        if (!has_grazing)
        {
            var grazing = LivestockData.grazing.Where(p => p.herd_section == this.HerdSection.phase).FirstOrDefault();
            if (grazing != null)
            {
                LivestockData.grazing.Remove(grazing);
            }

        }
        else
        {
            var grazing = LivestockData.grazing.Where(p => p.herd_section == this.HerdSection.phase).FirstOrDefault();
            // An entry is added only when none exists for this phase, so toggling on twice adds
            // one.
            if (grazing == null)
            {
                // has_grazing is true on this branch, so OnInitialized later restores the toggle
                // as on.
                this.LivestockData.grazing.Add(new GrazingFormModel
                {
                    herd_section = this.HerdSection.phase,
                    has_grazing = has_grazing
                });
            }
        }
    }

    protected override void OnInitialized()
    {
        var grazing = LivestockData.grazing.Where(p => p.herd_section == this.HerdSection.phase).FirstOrDefault();
        if (grazing != null)
        {
            has_grazing = grazing.has_grazing;
        }
    }

    void OnAddFeedComponents()
    {
        // The phase tag is what ties the new row to this section within the shared list.
        this.LivestockData.feed_components.Add(new FeedComponentsFormModel
        {
            herd_section = this.HerdSection.phase
        });
    }

    public void OnRemoveFeedComponents(FeedComponentsFormModel FeedComponent)
    {
        this.LivestockData.feed_components.Remove(FeedComponent);
        this.StateHasChanged();
    }

    void OnAddManures()
    {
        this.LivestockData.manure.Add(new ManureFormModel
        {
            herd_section = this.HerdSection.phase
        });
    }

    public void OnRemoveManures(ManureFormModel Manure)
    {
        this.LivestockData.manure.Remove(Manure);
        this.StateHasChanged();
    }
}
