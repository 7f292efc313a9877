namespace Zaldetor.Model.Projects.PIN;

public class ProjectRegulation : CommonProjectInterestNoteEntity
{

}
