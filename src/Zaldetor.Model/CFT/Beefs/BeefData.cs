/*
 * Input of a beef assessment. Farm, general, production and herd data are single objects, while
 * repeated entries such as herd sections, grazing, feeds, manure and transport are lists. Every
 * property starts as a new instance, so an unfilled section serializes as an empty object or list
 * rather than null.
 */
using Zaldetor.Model.CFT.Misc;

namespace Zaldetor.Model.CFT.Beefs;

public class BeefData
{
    public Farm farm { get; set; } = new();
    public General general { get; set; } = new();
    public BeefProduction beef_production { get; set; } = new();
    public HerdCharacteristics herd_characteristics { get; set; } = new();
    public List<HerdSection> herd_sections { get; set; } = new();
    public List<Grazing> grazing { get; set; } = new();
    public List<Fertiliser> fertilisers { get; set; } = new();
    public List<FeedComponent> feed_components { get; set; } = new();
    public List<FeedAdditive> feed_additives { get; set; } = new();
    public List<Manure> manure { get; set; } = new();
    public List<Bedding> bedding { get; set; } = new();
    public List<DirectEnergy> direct_energy { get; set; } = new();
    public List<Transport> transport { get; set; } = new();
    public Information information { get; set; } = new();
}
