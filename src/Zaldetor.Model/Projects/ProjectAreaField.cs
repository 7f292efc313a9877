namespace Zaldetor.Model.Projects;

/// <summary>ComputedArea and the boundary areas are in square metres; ReportedArea is in the project area's display unit.</summary>
public class ProjectAreaField
{
    public string Id { get; set; }
    public string Name { get; set; }
    public double ReportedArea { get; set; }
    public double ComputedArea { get; set; }
    public string OwnershipDocuments { get; set; }
    public long OwnershipDocumentUploadedAt { get; set; }
    public string PermissionDocument { get; set; }
    public long PermissionDocumentUploadedAt { get; set; }
    public List<ProjectAreaFieldBoundaries> Boundaries { get; set; } = new();
    public List<ProjectAreaFieldBoundaries> Excluded { get; set; } = new();
}
