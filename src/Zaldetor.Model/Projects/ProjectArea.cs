/*
 * Project area with a name, a total in a display unit, a boundaries reference, and separate status
 * and update times for ownership and for boundaries, plus its fields. It does not use the common
 * section base.
 */
namespace Zaldetor.Model.Projects;

public class ProjectArea
{
    public string Name { get; set; }
    public double TotalArea { get; set; }
    public string DisplayUnit { get; set; }
    public string Boundaries { get; set; }
    public long BoundariesUploadedAt { get; set; }
    public long OwnershipUpdatedAt { get; set; }
    public string OwnershipStatus { get; set; }
    public long BoundariesUpdatedAt { get; set; }
    public string BoundariesStatus { get; set; }
    public List<ProjectAreaField> Fields { get; set; } = new();
}
