namespace Zaldetor.Model.Projects.PIN;

public class ProjectSdg : CommonProjectInterestNoteEntity
{

}
