namespace Zaldetor.Model.Projects.PIN;

public class ProjectPartyInformation : CommonProjectInterestNoteEntity
{

}
