namespace Zaldetor.Model.Projects.PIN;

public class ProjectLocation : CommonProjectInterestNoteEntity
{
    public string Country { get; set; }
    public string State { get; set; }
}
