namespace Zaldetor.Model.Projects.PIN;

public class ProjectDescription : CommonProjectInterestNoteEntity
{

}
