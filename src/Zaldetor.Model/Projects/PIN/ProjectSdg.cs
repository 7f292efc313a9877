/*
 * Selected Sdg choices with a justification text.
 */
namespace Zaldetor.Model.Projects.PIN;

public class ProjectSdg : CommonProjectInterestNoteEntity
{
    public List<SdgChoice> Sdg { get; set; } = new();
    public string Justification { get; set; }
}
