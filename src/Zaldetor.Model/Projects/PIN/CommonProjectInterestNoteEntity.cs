/*
 * Base for note sections: a status string and a last-updated time.
 */
namespace Zaldetor.Model.Projects.PIN;

public class CommonProjectInterestNoteEntity
{
    public string Status { get; set; }
    public long UpdatedAt { get; set; }
}
