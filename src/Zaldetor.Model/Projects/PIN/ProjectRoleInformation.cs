/*
 * Contact details for a party: name, phone, email, a government ID reference with its upload time,
 * and an address.
 */
using Zaldetor.Model.Misc;

namespace Zaldetor.Model.Projects.PIN;

public class ProjectRoleInformation : CommonProjectInterestNoteEntity
{
    public string Name { get; set; }
    public string Phone { get; set; }
    public string Email { get; set; }
    public string GovernmentId { get; set; }
    public long GovernmentIdUploadedAt { get; set; }
    /// <summary>
    /// The address is created on construction, so it is never null unless a caller replaces it.
    /// </summary>
    public Address Address { get; set; } = new();
}
