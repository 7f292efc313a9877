namespace Zaldetor.Model.Projects.PIN;

public class PropertyOwnerList : CommonProjectInterestNoteEntity
{

}
