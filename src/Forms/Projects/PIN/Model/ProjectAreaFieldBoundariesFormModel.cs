/*
 * A form copy of one stored field boundary. The constructor copies the area, source, update time
 * and both polygon forms from the entity, and ToDbEntity copies them back. SourceFile lives only
 * on the form and is not written. The parameterless constructor leaves an empty GeoPolygon in
 * BoundariesPolygon rather than null.
 */
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.Azure.Cosmos.Spatial;
using Zaldetor.Model.Misc;
using Zaldetor.Model.Projects;

namespace Zaldetor.Web.UI.Commons.Client.Forms.Projects.PIN.Model;

public class ProjectAreaFieldBoundariesFormModel
{
    public double Area { get; set; }
    public string Source { get; set; }
    public long SourceUpdatedAt { get; set; }
    public IBrowserFile SourceFile { get; set; }
    public Polygon Boundaries { get; set; }
    public GeoPolygon BoundariesPolygon { get; set; } = new();

    public ProjectAreaFieldBoundariesFormModel()
    {
    }

    public ProjectAreaFieldBoundariesFormModel(ProjectAreaFieldBoundaries boundaries)
    {
        Area = boundaries.Area;
        Source = boundaries.Source;
        SourceUpdatedAt = boundaries.SourceUpdatedAt;
        Boundaries = boundaries.Boundaries;
        BoundariesPolygon = boundaries.BoundariesPolygon;
    }

    public ProjectAreaFieldBoundaries ToDbEntity() => new()
    {
        Area = Area,
        Source = Source,
        SourceUpdatedAt = SourceUpdatedAt,
        Boundaries = Boundaries,
        BoundariesPolygon = BoundariesPolygon
    };
}
