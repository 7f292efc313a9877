/*
 * One feed line for a herd section in a beef assessment. Here percentage is a string, while the
 * dairy FeedComponent uses an int. The dry matter and custom values are Common quantities.
 */
using Zaldetor.Model.CFT.Misc;

namespace Zaldetor.Model.CFT.Beefs;

public class FeedComponent
{
    public string herd_section { get; set; }
    public string item { get; set; }
    public string percentage { get; set; }
    public bool certified { get; set; }
    public string item_customised { get; set; }
    public string region { get; set; }
    public Common dry_matter { get; set; } = new();
    public Common custom_dry_matter_content { get; set; } = new();
    public Common custom_de_cattle { get; set; } = new();
    public Common custom_protein_content { get; set; } = new();
    public int number_of_days { get; set; }
}
