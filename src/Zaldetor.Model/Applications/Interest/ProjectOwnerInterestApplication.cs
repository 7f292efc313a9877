/*
 * A project owner's interest application. The owner, description, area and address parts start as
 * new instances, so they stay non-null unless set to null.
 */
using Zaldetor.Model.Projects;
using Zaldetor.Model.Projects.PIN;

namespace Zaldetor.Model.Applications.Interest;

public class ProjectOwnerInterestApplication
{
    public string Id { get; set; }
    public string PartitionId { get; set; }
    public string Status { get; set; }
    public string ProjectOwnerId { get; set; }
    public ProjectPartyInformation ProjectOwner { get; set; } = new();
    public ProjectDescription ProjectDescription { get; set; } = new();
    public ProjectArea ProjectArea { get; set; } = new();
    public ProjectLocation ProjectAddress { get; set; } = new();
}
