/*
 * Whether regulation applies, with a summary reference and its upload time.
 */
namespace Zaldetor.Model.Projects.PIN;

public class ProjectRegulation : CommonProjectInterestNoteEntity
{
    public bool Requires { get; set; }
    public string Summary { get; set; }
    public long SummaryUploadedAt { get; set; }
}
