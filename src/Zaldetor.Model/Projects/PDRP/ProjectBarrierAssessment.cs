using Zaldetor.Model.Projects.PIN;

namespace Zaldetor.Model.Projects.PDRP;

public class ProjectBarrierAssessment : CommonProjectInterestNoteEntity
{

}
