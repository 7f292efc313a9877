/*
 * Tree changes: density and size last year, size this year and tree count delta as quantities,
 * plus the tree type.
 */
namespace Zaldetor.Model.CFT.Misc;

public class TreeBiomass
{
    public Common density_last_year { get; set; } = new();
    public Common size_last_year { get; set; } = new();
    public Common size_this_year { get; set; } = new();
    public Common num_trees_delta { get; set; } = new();
    public string tree_type { get; set; }
}
