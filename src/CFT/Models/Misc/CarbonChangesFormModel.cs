/*
 * Carries a carbon-change record between the CarbonChanges entity and a form, as three
 * land-management sub-models plus a change year and an allocation, and maps it both ways.
 */
using Zaldetor.Model.CFT.Misc;
using FluentValidation;

namespace Zaldetor.Web.UI.Commons.Client.CFT.Models.Misc;

public class CarbonChangesFormModel
{
    /// <summary>
    /// The three sub-models start as new instances, so a blank form can bind and ToDbEntity can
    /// call them without nulls.
    /// </summary>
    public LandManagementCommonFormModel land_use { get; set; } = new();

    public LandManagementCommonFormModel tillage { get; set; } = new();

    public LandManagementCommonFormModel inputs { get; set; } = new();
    
    public int year_of_change { get; set; } = new();
    
    public int allocation { get; set; }

    public CarbonChangesFormModel()
    {
    }

    public CarbonChangesFormModel(CarbonChanges carbonChanges)
    {
        this.year_of_change = carbonChanges.year_of_change;
        this.allocation = carbonChanges.allocation;
        this.land_use = new LandManagementCommonFormModel(carbonChanges.land_use);
        this.tillage = new LandManagementCommonFormModel(carbonChanges.tillage);
        this.inputs = new LandManagementCommonFormModel(carbonChanges.inputs);
    }

    /// <summary>
    /// Hands the nested parts to each sub-model's own ToDbEntity and copies the two integers
    /// directly.
    /// </summary>
    public CarbonChanges ToDbEntity()
    {
        return new CarbonChanges
        {
            year_of_change = this.year_of_change,
            allocation = this.allocation,
            land_use = this.land_use.ToDbEntity(),
            tillage = this.tillage.ToDbEntity(),
            inputs = this.inputs.ToDbEntity()
        };
    }
}
