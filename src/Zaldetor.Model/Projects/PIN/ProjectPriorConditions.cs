namespace Zaldetor.Model.Projects.PIN;

public class ProjectPriorConditions : CommonProjectInterestNoteEntity
{

}
