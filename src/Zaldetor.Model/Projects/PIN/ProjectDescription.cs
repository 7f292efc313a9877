/*
 * Description section: description, commodities, purpose and current practices as free text, plus
 * the selected Ghg choices.
 */
namespace Zaldetor.Model.Projects.PIN;

public class ProjectDescription : CommonProjectInterestNoteEntity
{
    public string Description { get; set; }
    public string Commodities { get; set; }
    public string Purpose { get; set; }
    public string CurrentPractices { get; set; }
    public List<SelectChoice> Ghg { get; set; } = new();
}
