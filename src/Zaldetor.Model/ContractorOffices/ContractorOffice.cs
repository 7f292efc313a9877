/*
 * A contractor office with contact details, an active flag, an Address that starts empty, and
 * creation and update stamps stored as long values.
 */
using Zaldetor.Model.Misc;

namespace Zaldetor.Model.ContractorOffices;

public class ContractorOffice
{
    public string Id { get; set; }
    public string PartitionId { get; set; }
    public string Name { get; set; }
    public string Email { get; set; }
    public string Phone { get; set; }
    public bool IsActive { get; set; }
    public Address Address { get; set; } = new();
    public long CreatedAt { get; set; }
    public long UpdatedAt { get; set; }
}
