/*
 * Shows one project area part: rows for total, excluded and remaining acreage, a Google map with
 * the part outline and its excluded parts drawn over it, a hidden file input for uploading
 * excluded boundaries, and a delete button. When parameters change, the excluded and remaining
 * area are recomputed from the model, and polygons are redrawn if the map already exists. Uploaded
 * .shp or .kml files are read into bytes, parsed into coordinates, added to the model's
 * ExcludedParts and drawn. The added area is then subtracted from ComputedArea and reported to the
 * parent. CreatePolygon relies on the captured map's interop object and JS runtime, so drawing
 * waits for the map's OnAfterInit.
 */
using Zaldetor.Web.UI.Commons.Client.Forms.Projects.PIN.Model;
using Zaldetor.Web.UI.Commons.Client.Import.ShapefileParser;
using Zaldetor.Web.UI.Commons.Client.Theme;
using Zaldetor.Web.UI.Shared;
using GoogleMapsComponents.Maps;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using MudBlazor;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace Zaldetor.Web.UI.Commons.Client.Forms.Projects.PIN;

public class ProjectAreaPartEditorForm : ComponentBase
{
    private const string AddIcon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M19 13h-6v6h-2v-6H5v-2h6V5h2v6h6v2z\"/>";
    private const string DeleteIcon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M6 19c0 1.1.9 2 2 2h8c1.1 0 2-.9 2-2V7H6v12zM19 4h-3.5l-1-1h-5l-1 1H5v2h14V4z\"/>";

    /// <summary>
    /// The model is changed in place: uploads append to its ExcludedParts list, while its
    /// Coordinates give the outline and its ComputedArea gives the total row.
    /// </summary>
    [Parameter]
    public ProjectComputedAreaPartFormModel ProjectComputedAreaPart { get; set; } = new();
    /// <summary>
    /// Replaced by the reference captured during rendering; its InteropObject stays null until the
    /// map has initialized.
    /// </summary>
    private GoogleMapsComponents.GoogleMap map = new();
    /// <summary>
    /// The 0,0 center is only a starting value; OnMapAfterInit moves the map to the center of the
    /// part's coordinates.
    /// </summary>
    private MapOptions mapOptions = new MapOptions
    {
        Zoom = 14,
        Center = new LatLngLiteral
        {
            Lat = 0,
            Lng = 0
        },
        MapTypeId = MapTypeId.Hybrid
    };
    /// <summary>
    /// Handles to outlines drawn for the part, kept so an earlier outline can be detached when the
    /// map is redrawn.
    /// </summary>
    private List<Polygon> partPolygons = new();
    /// <summary>
    /// Handles to excluded overlays; each redraw detaches and clears all of them before drawing
    /// them again, so overlays are not duplicated.
    /// </summary>
    private List<Polygon> excludedPartPolygons = new();
    private List<LatLngLiteral> mapCenterLatLng = new();

    /// <summary>
    /// Reduced by the area of newly uploaded excluded parts and sent back through
    /// UploadExcludedBoundariesChanged; this is separate from the model's ComputedArea, which the
    /// total row shows.
    /// </summary>
    [Parameter]
    public double ComputedArea { get; set; }
    /// <summary>
    /// Sum of excluded part areas; it is set in OnParametersSetAsync and increased file by file
    /// during uploads.
    /// </summary>
    private double excludedArea;
    private double remainigArea;

    /// <summary>
    /// Raised once per upload event, after all selected files are processed, with the reduced
    /// ComputedArea.
    /// </summary>
    [Parameter]
    public EventCallback<double> UploadExcludedBoundariesChanged { get; set; }

    /// <summary>
    /// Receives the whole model when Delete is clicked; removing the part is left to the handler.
    /// </summary>
    [Parameter]
    public EventCallback<ProjectComputedAreaPartFormModel> OnDeleteProjectAreaPart { get; set; }

    /// <summary>
    /// Sequence numbers are fixed constants so the renderer can match frames between renders; each
    /// area row gets its own region through RenderAreaRow.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudGrid>(0);
        builder.AddAttribute(1, "Spacing", 4);
        builder.AddAttribute(2, "Justify", Justify.FlexStart);
        builder.AddAttribute(3, "ChildContent", (RenderFragment)(gridBuilder =>
        {
            gridBuilder.OpenComponent<MudItem>(4);
            gridBuilder.AddAttribute(5, "lg", 12);
            gridBuilder.AddAttribute(6, "ChildContent", (RenderFragment)(itemBuilder =>
            {
                RenderAreaRow(itemBuilder, 7, "Total Area, acre", ProjectComputedAreaPart.ComputedArea);
                RenderAreaRow(itemBuilder, 8, "Excluded Area, acre", excludedArea);
                RenderAreaRow(itemBuilder, 9, "Remaining Area, acre", remainigArea);

                itemBuilder.OpenElement(10, "div");
                itemBuilder.AddAttribute(11, "style", "height: 200px;");
                itemBuilder.OpenComponent<GoogleMapsComponents.GoogleMap>(12);
                itemBuilder.AddAttribute(13, "Id", "map");
                itemBuilder.AddAttribute(14, "Options", mapOptions);
                itemBuilder.AddAttribute(15, "Height", "100%");
                // Polygons can only be drawn once the JavaScript map exists, so the first drawing
                // starts from this callback.
                itemBuilder.AddAttribute(16, "OnAfterInit", EventCallback.Factory.Create(this, OnMapAfterInit));
                itemBuilder.AddComponentReferenceCapture(17, value => map = (GoogleMapsComponents.GoogleMap)value);
                itemBuilder.CloseComponent();
                itemBuilder.CloseElement();

                itemBuilder.OpenElement(18, "div");
                itemBuilder.AddAttribute(19, "class", "d-flex mt-4");
                itemBuilder.OpenElement(20, "div");
                itemBuilder.OpenComponent<InputFile>(21);
                // The input itself is hidden; the MudButton rendered as a label with
                // for="excludedBoundaries" opens its file picker.
                itemBuilder.AddAttribute(22, "hidden", true);
                itemBuilder.AddAttribute(23, "id", "excludedBoundaries");
                itemBuilder.AddAttribute(24, "OnChange", EventCallback.Factory.Create<InputFileChangeEventArgs>(this, UploadExcludedBoundariesFiles));
                itemBuilder.AddAttribute(25, "multiple", true);
                itemBuilder.AddAttribute(26, "accept", ".shp, .kml");
                itemBuilder.CloseComponent();
                itemBuilder.OpenComponent<MudButton>(27);
                itemBuilder.AddAttribute(28, "HtmlTag", "label");
                itemBuilder.AddAttribute(29, "Class", "mr-6");
                itemBuilder.AddAttribute(30, "Variant", Variant.Outlined);
                itemBuilder.AddAttribute(31, "Color", Color.Primary);
                itemBuilder.AddAttribute(32, "StartIcon", AddIcon);
                itemBuilder.AddAttribute(33, "for", "excludedBoundaries");
                itemBuilder.AddAttribute(34, "ChildContent", (RenderFragment)(buttonBuilder => buttonBuilder.AddContent(0, "Add Excluded Area")));
                itemBuilder.CloseComponent();
                itemBuilder.CloseElement();
                itemBuilder.OpenComponent<MudButton>(35);
                itemBuilder.AddAttribute(36, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OnDeleteProjectAreaPartClick));
                itemBuilder.AddAttribute(37, "Variant", Variant.Filled);
                itemBuilder.AddAttribute(38, "StartIcon", DeleteIcon);
                itemBuilder.AddAttribute(39, "Color", Color.Error);
                itemBuilder.AddAttribute(40, "ChildContent", (RenderFragment)(buttonBuilder => buttonBuilder.AddContent(0, "Delete")));
                itemBuilder.CloseComponent();
                itemBuilder.CloseElement();
            }));
            gridBuilder.CloseComponent();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Renders a label and a bold value. The value is passed through ToAcres and formatted with
    /// "0.##", which keeps at most two decimals and drops trailing zeros. For example, 3.14159
    /// shows as 3.14 and 12.5 as 12.5.
    /// </summary>
    private static void RenderAreaRow(RenderTreeBuilder builder, int sequence, string label, double area)
    {
        // A region gives each call its own sequence space, so every row can reuse the numbers 0 to
        // 8 without clashing.
        builder.OpenRegion(sequence);
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "center-content-vertical spread-content mb-5");
        builder.OpenComponent<MudText>(2);
        builder.AddAttribute(3, "Class", "mr-8");
        builder.AddAttribute(4, "Typo", Typo.body1);
        builder.AddAttribute(5, "ChildContent", (RenderFragment)(textBuilder => textBuilder.AddContent(0, label)));
        builder.CloseComponent();
        builder.OpenComponent<MudText>(6);
        builder.AddAttribute(7, "Typo", Typo.body1);
        builder.AddAttribute(8, "ChildContent", (RenderFragment)(textBuilder =>
        {
            textBuilder.OpenElement(0, "b");
            textBuilder.AddContent(1, string.Format("{0:0.##}", AreaComputationExtensions.ToAcres(area)));
            textBuilder.AddContent(2, " acre");
            textBuilder.CloseElement();
        }));
        builder.CloseComponent();
        builder.CloseElement();
        builder.CloseRegion();
    }

    protected override async Task OnParametersSetAsync()
    {
        // An empty ExcludedParts list sums to 0, so remaining equals the total. For example, a
        // total of 1000 with exclusions of 200 and 300 leaves 500.
        excludedArea = ProjectComputedAreaPart.ExcludedParts.Sum(a => a.ComputedArea);
        remainigArea = ProjectComputedAreaPart.ComputedArea - excludedArea;
        // On first render the map has not initialized, so drawing waits for OnAfterInit; later
        // parameter changes redraw here directly.
        if (map?.InteropObject is not null)
        {
            await OnMapAfterInit();
        }
    }
    /// <summary>
    /// Recenters the map, rebuilds every excluded overlay from the model, then draws a new part
    /// outline and detaches an earlier one.
    /// </summary>
    private async Task OnMapAfterInit()
    {
        var centerCoordinate = ShapeFileReader.GetCentralGeoCoordinate(ProjectComputedAreaPart.Coordinates);
        mapCenterLatLng.Add(centerCoordinate);
        await map.InteropObject.SetCenter(new LatLngLiteral(centerCoordinate.Lat, centerCoordinate.Lng));
        foreach (var oldExcludedPolygon in excludedPartPolygons)
        {
            // Detaching from the map before dropping the handle is what removes the old overlay
            // from view.
            await oldExcludedPolygon.SetMap(null);
        }
        excludedPartPolygons.Clear();
        foreach (var excludedArea in ProjectComputedAreaPart.ExcludedParts)
        {
            var excludedPolygon = await CreatePolygon(excludedArea.Coordinates, true);
            excludedPartPolygons.Add(excludedPolygon);
        }
        var polygon = await CreatePolygon(ProjectComputedAreaPart.Coordinates, false);
        if (partPolygons.Count() > 0)
        {
            // Matches by the Id of the map an outline is attached to. Since outlines are only
            // created on this map, an earlier attached outline matches. FirstOrDefault removes at
            // most one per call.
            var excludPolygon = partPolygons.Where(p => p.GetMap() is not null && p.GetMap().Id == polygon.GetMap().Id).FirstOrDefault();
            if (excludPolygon is not null)
            {
                await excludPolygon.SetMap(null);
                partPolygons.Remove(excludPolygon);
            }
        }
        partPolygons.Add(polygon);
    }

    private async Task UploadExcludedBoundariesFiles(InputFileChangeEventArgs e)
    {
        double addedArea = 0;
        IReadOnlyList<IBrowserFile> files;
        // GetMultipleFiles throws InvalidOperationException when more files are selected than its
        // maximum; in that case no file is processed.
        try { files = e.GetMultipleFiles(); }
        catch (InvalidOperationException) { return; }
        foreach (var singleFile in files)
        {
            List<BoundariesFormModel> coordinates;
            // A read failure such as exceeding the size limit skips only that file.
            try { coordinates = await ReadCoordinates(singleFile); }
            catch (IOException) { continue; }
            // Files with another extension, or with no parsed shapes, give an empty list and are
            // ignored.
            if (coordinates.Count > 0)
            {
                var tmp = new ProjectComputedAreaPartFormModel();
                var latLngLiterals = new List<LatLngLiteral>();
                // The coordinates of all shapes in one file are joined into a single list, so each
                // file becomes exactly one excluded part.
                foreach (var coordinate in coordinates)
                {
                    latLngLiterals.AddRange(coordinate.Coordinates);
                }
                tmp.Coordinates = latLngLiterals;
                tmp.OriginFileName = Path.GetFileName(singleFile.Name);
                tmp.ComputedArea = latLngLiterals.SquareMeters();
                // With a total of 1000, 200 already excluded and a new file of 150, excludedArea
                // becomes 350, remaining becomes 650 and addedArea becomes 150.
                excludedArea += tmp.ComputedArea;
                addedArea += tmp.ComputedArea;
                remainigArea = ProjectComputedAreaPart.ComputedArea - excludedArea;

                ProjectComputedAreaPart.ExcludedParts.Add(tmp);

                var polygon = await CreatePolygon(tmp.Coordinates, true);

                excludedPartPolygons.Add(polygon);
            }
        }

        // Subtracted once, after the loop, as the sum for all files in this upload.
        ComputedArea -= addedArea;
        await OnUploadExcludedBoundaries();
    }
    private async void OnDeleteProjectAreaPartClick()
    {
        await DeleteProjectAreaPart();
    }
    private Task DeleteProjectAreaPart() => OnDeleteProjectAreaPart.InvokeAsync(ProjectComputedAreaPart);
    /// <summary>
    /// The extension must match ".kml" or ".shp" exactly, including case; any other extension
    /// returns an empty list.
    /// </summary>
    private async Task<List<BoundariesFormModel>> ReadCoordinates(IBrowserFile file)
    {
        List<BoundariesFormModel> coordinatesList = new();
        var ContentType = Path.GetExtension(file.Name);
        using Stream fs = file.OpenReadStream(maxAllowedSize: 512000);
        using var ms = new MemoryStream();
        // The whole file is buffered because both parsers take a byte array.
        await fs.CopyToAsync(ms);
        var bytes = ms.ToArray();
        fs.Close();
        ms.Close();
        if (ContentType == ".kml")
        {
            var tmp = ShapeFileReader.ParseKMLFile(bytes);
            coordinatesList.AddRange(tmp);
        }
        else if (ContentType == ".shp")
        {
            var tmp = ShapeFileReader.ParseShapeFile(bytes);
            coordinatesList.AddRange(tmp);
        }
        return coordinatesList;
    }
    private Task OnUploadExcludedBoundaries()
    {
        return UploadExcludedBoundariesChanged.InvokeAsync(ComputedArea);
    }
    /// <summary>
    /// Excluded overlays use ZaldetorTheme.Blue at 0.8 opacity with ZIndex 10, so they draw above
    /// the part outline (Red, 0.5 opacity, ZIndex 1). The Map option attaches the polygon when it
    /// is created, and its path is set afterwards.
    /// </summary>
    private async Task<Polygon> CreatePolygon(List<LatLngLiteral> coordinates, bool isExcluded)
    {
        var jsRunTime = map.JsRuntime;
        var polyOptions = new PolygonOptions()
        {
            StrokeColor = ZaldetorTheme.Black,
            FillColor = isExcluded ? ZaldetorTheme.Blue : ZaldetorTheme.Red,
            FillOpacity = isExcluded ? 0.8f : 0.5f,
            Draggable = false,
            Editable = false,
            ZIndex =  isExcluded ? 10 : 1,
            Map = map.InteropObject
        };
        var polygon = await Polygon.CreateAsync(jsRunTime, polyOptions);
        await polygon.SetPath(coordinates);
        return polygon;
    }
}
