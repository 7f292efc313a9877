/*
 * Inputs for one potato assessment, reusing the crop types such as Crop, Pesticide and Fertiliser
 * together with shared farm, energy, transport, storage and waste-water sections; every member
 * starts as an empty object or list, not null.
 */
using Zaldetor.Model.CFT.Misc;
using Zaldetor.Model.CFT.Crops;

namespace Zaldetor.Model.CFT.Potatos;

public class PotatoData
{
    public Farm farm { get; set; } = new();
    /// <summary>
    /// crop.harvesting_year is the value ProjectPotatoQuantification counts distinct years by.
    /// </summary>
    public Crop crop { get; set; } = new();
    public List<Pesticide> pesticides { get; set; } = new();
    public List<Fertiliser> fertilisers { get; set; } = new();
    public List<Machinery> machinery { get; set; } = new();
    public List<Irrigation> irrigation { get; set; } = new();
    public List<DirectEnergy> direct_energy { get; set; } = new();
    public LandManagement land_management { get; set; } = new();
    public List<Transport> transport { get; set; } = new();
    public List<TreeBiomass> tree_biomass { get; set; } = new();
    public List<CoProducts> co_products { get; set; } = new();
    public List<Processing> processing { get; set; } = new();
    public List<Storage> storage { get; set; } = new();
    public WasteWater waste_water { get; set; } = new();
    public Information information { get; set; } = new();
}
