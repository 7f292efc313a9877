/*
 * Postal address section with a flag to reuse the project owner's address, plus a one-line
 * formatted form.
 */
namespace Zaldetor.Model.Projects.PIN;

public class ProjectLocation : CommonProjectInterestNoteEntity
{
    public string Line1 { get; set; }
    public string Line2 { get; set; }
    public string City { get; set; }
    public string State { get; set; }
    public string Country { get; set; }
    public string PostalCode { get; set; }
    public bool UseProjectOwnerAddress { get; set; }

    public override string ToString() =>
        string.Join(", ", new[] { Line1, Line2, City, State, PostalCode, Country }.Where(p => !string.IsNullOrWhiteSpace(p)));
}
