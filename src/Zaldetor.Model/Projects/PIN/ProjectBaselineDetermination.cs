namespace Zaldetor.Model.Projects.PIN;

public class ProjectBaselineDetermination : CommonProjectInterestNoteEntity
{

}
