namespace Zaldetor.Model.Projects.PIN;

public class ProjectLocation : CommonProjectInterestNoteEntity
{

}
