/*
 * Holds tree biomass input for a form and converts it to and from the TreeBiomass entity. The four
 * measurements are CommonFormModel wrappers, and tree_type is copied as is. Unlike the
 * neighbouring form models it has no validator.
 */
using Zaldetor.Model.CFT.Misc;

namespace Zaldetor.Web.UI.Commons.Client.CFT.Models.Misc
{
    public class TreeBiomassFormModel
    {
        public CommonFormModel density_last_year { get; set; } = new CommonFormModel();
        public CommonFormModel size_last_year { get; set; } = new CommonFormModel();
        public CommonFormModel size_this_year { get; set; } = new CommonFormModel();
        public CommonFormModel num_trees_delta { get; set; } = new CommonFormModel();
        public string tree_type { get; set; }

        public TreeBiomassFormModel()
        { }

        /// <summary>
        /// Passes each measurement from the entity to a new CommonFormModel; ToDbEntity turns each
        /// one back through CommonFormModel.ToDbEntity.
        /// </summary>
        public TreeBiomassFormModel(TreeBiomass treeBiomass)
        {
            tree_type = treeBiomass.tree_type;
            density_last_year = new CommonFormModel(treeBiomass.density_last_year);
            size_last_year = new CommonFormModel(treeBiomass.size_last_year);
            size_this_year = new CommonFormModel(treeBiomass.size_this_year);
            num_trees_delta = new CommonFormModel(treeBiomass.num_trees_delta);
        }

        public TreeBiomass ToDbEntity() =>
            new TreeBiomass()
            {
                tree_type = tree_type,
                density_last_year = density_last_year.ToDbEntity(),
                size_last_year = size_last_year.ToDbEntity(),
                size_this_year = size_this_year.ToDbEntity(),
                num_trees_delta = num_trees_delta.ToDbEntity()
            };
    }
}
