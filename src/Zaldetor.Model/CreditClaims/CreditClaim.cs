/*
 * A credit claim tied to a project and project period by id, carrying a short project copy plus
 * the FcruClaim and auditor report, both starting empty.
 */
using Zaldetor.Model.Projects;

namespace Zaldetor.Model.CreditClaims;

public class CreditClaim
{
    public string Id { get; set; }
    public string ReadableId { get; set; }
    public string PartitionId { get; set; }
    public string ProjectId { get; set; }
    public string ProjectPeriodId { get; set; }
    public string Status { get; set; }
    public string Type { get; set; }
    public ProjectShort Project { get; set; } = new();
    public FcruClaim FcruClaim { get; set; } = new();
    public AuditorReport AuditorReport { get; set; } = new();
}
