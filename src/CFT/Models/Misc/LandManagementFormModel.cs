/*
 * Converts a land-management record between entity and form by mapping its carbon_changes list one
 * element at a time through CarbonChangesFormModel.
 */
using Zaldetor.Model.CFT.Misc;
using FluentValidation;
using System.Collections.Generic;

namespace Zaldetor.Web.UI.Commons.Client.CFT.Models.Misc
{
    public class LandManagementFormModel
    {
        public List<CarbonChangesFormModel> carbon_changes { set; get; } = new List<CarbonChangesFormModel>();
        public ForestFormModel forest_biomass { set; get; } = new ForestFormModel();

        public LandManagementFormModel()
        {
        }

        /// <summary>
        /// forest_biomass is not read here and ToDbEntity does not write it, so it keeps its fresh
        /// default; a null carbon_changes list makes ConvertAll throw.
        /// </summary>
        public LandManagementFormModel(LandManagement landManagement)
        {
            carbon_changes = landManagement.carbon_changes.ConvertAll(p => new CarbonChangesFormModel(p));
        }

        public LandManagement ToDbEntity()
        {
            return new LandManagement
            {
                carbon_changes = carbon_changes.ConvertAll(p => p.ToDbEntity()),
            };
        }
    }
}
