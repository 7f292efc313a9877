/*
 * Inputs for one other-livestock assessment: farm, herd sections, grazing, feed, manure, energy,
 * transport and waste water, each starting as an empty object or list rather than null.
 */
using Zaldetor.Model.CFT.Misc;

namespace Zaldetor.Model.CFT.OtherLivestock;

public class OtherLivestockData
{
    public Farm farm { get; set; } = new();
    /// <summary>
    /// Its reporting_year is the value ProjectOtherLivestockQuantification counts distinct years
    /// by.
    /// </summary>
    public General general { get; set; } = new();
    public List<HerdSections> herd_sections { get; set; } = new();
    public List<Grazing> grazing { get; set; } = new();
    public List<FeedComponents> feed_components { get; set; } = new();
    public List<Manure> manure { get; set; } = new();
    public List<DirectEnergy> direct_energy { get; set; } = new();
    public List<Transport> transport { get; set; } = new();
    public WasteWater waste_water { get; set; } = new();
}
