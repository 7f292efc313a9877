/*
 * Root record of a project's interest note: three identifiers plus one instance of each section,
 * all created on construction so no section starts null. Owner and manager share the party type.
 * Property owners and other parties are lists, each with an Empty flag. Every section carries its
 * own status and update time through the common base, except ProjectArea, which keeps separate
 * ownership and boundaries statuses.
 */
using Zaldetor.Model.Projects;

namespace Zaldetor.Model.Projects.PIN;

public class ProjectInterestNote
{
    public string Id { get; set; }
    public string PartitionId { get; set; }
    public string ProjectId { get; set; }
    public ProjectDescription ProjectDescription { get; set; } = new();
    public ProjectPartyInformation ProjectOwner { get; set; } = new();
    public PropertyOwnerList PropertyOwner { get; set; } = new();
    public ProjectPartyInformation ProjectManager { get; set; } = new();
    public ProjectPartiesList ProjectParties { get; set; } = new();
    public ProjectLocation ProjectLocation { get; set; } = new();
    public ProjectArea ProjectArea { get; set; } = new();
    public ProjectPriorConditions ProjectPriorConditions { get; set; } = new();
    public ProjectRegulation ProjectRegulation { get; set; } = new();
    public ProjectTimeline ProjectTimeline { get; set; } = new();
    public ProjectBaselineDetermination ProjectBaselineDetermination { get; set; } = new();
}
