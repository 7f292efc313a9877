namespace Zaldetor.Model.Projects.PIN;

public class ProjectPartiesList : CommonProjectInterestNoteEntity
{

}
