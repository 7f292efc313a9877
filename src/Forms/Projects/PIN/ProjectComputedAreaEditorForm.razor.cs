/*
 * Renders a project-area editor: an optional heading with the total area in acres, a Google map,
 * and, when editable, a .shp/.kml upload button and an editor for each part. Each uploaded file is
 * parsed into one part whose area is added to the running total in ProjectAreaInput. After any
 * upload, deletion or exclusion change, OnMapAfterInit redraws the map. It removes the old
 * polygons and builds new ones from the model, then centres or fits the view. The polygon lists
 * and the map reference captured during rendering are shared by these handlers. CreatePolygon
 * relies on that reference, so polygons can only be drawn after the map's OnAfterInit has fired.
 */
using Zaldetor.Web.UI.Commons.Client.Forms.Projects.PIN.Model;
using Zaldetor.Web.UI.Commons.Client.Import.ShapefileParser;
using Zaldetor.Web.UI.Commons.Client.Theme;
using Zaldetor.Web.UI.Shared;
using GoogleMapsComponents;
using GoogleMapsComponents.Maps;
using GoogleMapsComponents.Maps.Coordinates;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;
using MudBlazor;

namespace Zaldetor.Web.UI.Commons.Client.Forms.Projects.PIN;
/// <summary>
/// Builds its markup by hand in BuildRenderTree, so every handler that changes the model must
/// trigger a redraw, either directly or through OnMapAfterInit.
/// </summary>
public class ProjectComputedAreaEditorForm : ComponentBase
{
    [Parameter] public string Class { get; set; } = "";
    [Parameter] public bool IsEditable { get; set; } = true;
    [Parameter] public bool IsShowText { get; set; } = true;
    [Parameter] public ProjectComputedAreaFormModel ProjectAreaInput { get; set; } = new();
    /// <summary>
    /// Latitude and Longitude are only used to centre the map when the model has no parts.
    /// </summary>
    [Parameter] public double Latitude { get; set; }
    [Parameter] public double Longitude { get; set; }

    [Parameter] public EventCallback<LatLngLiteral> CoordinateChanged { get; set; }

    private GoogleMap map = new();
    /// <summary>
    /// The (0,0) centre only holds until OnMapAfterInit moves the view to the parts or to
    /// Latitude/Longitude.
    /// </summary>
    private MapOptions mapOptions = new()
    {
        Zoom = 15,
        Center = new LatLngLiteral(0, 0),
        MapTypeId = MapTypeId.Roadmap
    };
    /// <summary>
    /// Holds the map polygons drawn for parts and for their excluded areas, so they can be detached
    /// with SetMap(null) before a redraw.
    /// </summary>
    private List<Polygon> partPolygons = new();
    private List<Polygon> excludedPartPolygons = new();
    /// <summary>
    /// Holds one centre point per part, refilled by InitMap and read by SetMapCenter to fit the
    /// view.
    /// </summary>
    private List<LatLngLiteral> mapCenterLatLng = new();

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Sequence numbers are fixed literals, so the renderer can match each frame with its
        // counterpart from the previous render when diffing.
        builder.OpenComponent<MudGrid>(0);
        builder.AddAttribute(1, "ChildContent", (RenderFragment)(gridBuilder =>
        {
            gridBuilder.OpenComponent<MudItem>(2);
            gridBuilder.AddAttribute(3, "lg", 8);
            gridBuilder.AddAttribute(4, "ChildContent", (RenderFragment)(itemBuilder =>
            {
                itemBuilder.OpenComponent<MudDivider>(5);
                itemBuilder.AddAttribute(6, "Class", "mt-8");
                itemBuilder.CloseComponent();
            }));
            gridBuilder.CloseComponent();

            if (IsShowText)
            {
                gridBuilder.OpenComponent<MudItem>(7);
                gridBuilder.AddAttribute(8, "lg", 8);
                gridBuilder.AddAttribute(9, "ChildContent", (RenderFragment)(itemBuilder =>
                {
                    itemBuilder.OpenComponent<MudText>(10);
                    itemBuilder.AddAttribute(11, "Typo", Typo.h4);
                    itemBuilder.AddAttribute(12, "Class", "mb-4");
                    itemBuilder.AddAttribute(13, "ChildContent", (RenderFragment)(textBuilder =>
                    {
                        textBuilder.AddMarkupContent(14, "<b>Imported Area Boundaries</b>");
                    }));
                    itemBuilder.CloseComponent();

                    itemBuilder.OpenElement(16, "div");
                    itemBuilder.AddAttribute(17, "class", "d-flex spread-content");
                    itemBuilder.OpenComponent<MudText>(18);
                    itemBuilder.AddAttribute(19, "Typo", Typo.h6);
                    itemBuilder.AddAttribute(20, "ChildContent", (RenderFragment)(textBuilder =>
                    {
                        textBuilder.AddContent(21, "Computed Area (Acre)");
                    }));
                    itemBuilder.CloseComponent();

                    itemBuilder.OpenComponent<MudText>(23);
                    itemBuilder.AddAttribute(24, "Typo", Typo.h6);
                    itemBuilder.AddAttribute(25, "ChildContent", (RenderFragment)(textBuilder =>
                    {
                        textBuilder.OpenElement(26, "b");
                        // ComputedArea is divided by 4046.86 square metres per acre and printed
                        // with up to two decimals, e.g. 8093.72 becomes "2" and 5000 becomes
                        // "1.24".
                        textBuilder.AddContent(27, string.Format("{0:0.##}", ProjectAreaInput.ComputedArea / 4046.86));
                        textBuilder.AddContent(28, " acre");
                        textBuilder.CloseElement();
                    }));
                    itemBuilder.CloseComponent();
                    itemBuilder.CloseElement();
                }));
                gridBuilder.CloseComponent();
            }

            gridBuilder.OpenComponent<MudItem>(29);
            gridBuilder.AddAttribute(30, "lg", 8);
            gridBuilder.AddAttribute(31, "ChildContent", (RenderFragment)(itemBuilder =>
            {
                itemBuilder.OpenElement(32, "div");
                itemBuilder.AddAttribute(33, "style", "height: 400px;");
                itemBuilder.OpenComponent<GoogleMap>(34);
                itemBuilder.AddAttribute(35, "Id", "map");
                itemBuilder.AddAttribute(36, "Options", mapOptions);
                itemBuilder.AddAttribute(37, "Height", "100%");
                itemBuilder.AddAttribute(38, "OnAfterInit", EventCallback.Factory.Create(this, OnMapAfterInit));
                // Replaces the field's initial GoogleMap with the rendered component, so later
                // interop calls reach the real map.
                itemBuilder.AddComponentReferenceCapture(39, value => map = (GoogleMap)value);
                itemBuilder.CloseComponent();
                itemBuilder.CloseElement();
            }));
            gridBuilder.CloseComponent();

            if (IsEditable)
            {
                gridBuilder.OpenComponent<MudItem>(40);
                gridBuilder.AddAttribute(41, "lg", 8);
                gridBuilder.AddAttribute(42, "ChildContent", (RenderFragment)(itemBuilder =>
                {
                    itemBuilder.OpenElement(43, "div");
                    itemBuilder.AddAttribute(44, "class", "mt-4 mb-4");
                    itemBuilder.OpenComponent<InputFile>(45);
                    // The file input stays hidden; the label-tagged button below, whose for
                    // attribute matches its id, opens the picker.
                    itemBuilder.AddAttribute(46, "hidden", true);
                    itemBuilder.AddAttribute(47, "id", "boundaries");
                    itemBuilder.AddAttribute(48, "OnChange", EventCallback.Factory.Create<InputFileChangeEventArgs>(this, UploadBoundariesFiles));
                    itemBuilder.AddAttribute(49, "multiple", true);
                    itemBuilder.AddAttribute(50, "accept", ".shp, .kml");
                    itemBuilder.CloseComponent();

                    itemBuilder.OpenComponent<MudButton>(52);
                    itemBuilder.AddAttribute(53, "HtmlTag", "label");
                    itemBuilder.AddAttribute(54, "Variant", Variant.Outlined);
                    itemBuilder.AddAttribute(55, "Color", Color.Primary);
                    itemBuilder.AddAttribute(56, "StartIcon", "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M19 13h-6v6h-2v-6H5v-2h6V5h2v6h6v2z\"/>");
                    itemBuilder.AddAttribute(57, "for", "boundaries");
                    itemBuilder.AddAttribute(58, "ChildContent", (RenderFragment)(buttonBuilder =>
                    {
                        buttonBuilder.AddMarkupContent(59, "Add Project Area");
                    }));
                    itemBuilder.CloseComponent();
                    itemBuilder.CloseElement();
                }));
                gridBuilder.CloseComponent();

                // Part editors and their dividers appear only once at least one part exists.
                if (ProjectAreaInput.Parts.Count > 0)
                {
                    gridBuilder.OpenComponent<MudItem>(60);
                    gridBuilder.AddAttribute(61, "lg", 8);
                    gridBuilder.AddAttribute(62, "ChildContent", (RenderFragment)(itemBuilder =>
                    {
                        itemBuilder.OpenComponent<MudDivider>(63);
                        itemBuilder.AddAttribute(64, "Class", "mt-6 mb-4");
                        itemBuilder.CloseComponent();
                    }));
                    gridBuilder.CloseComponent();

                    gridBuilder.OpenComponent<MudItem>(65);
                    gridBuilder.AddAttribute(66, "lg", 8);
                    gridBuilder.AddAttribute(67, "ChildContent", (RenderFragment)(itemBuilder =>
                    {
                        for (int index = 0; index < ProjectAreaInput.Parts.Count; index++)
                        {
                            itemBuilder.OpenComponent<ProjectAreaPartEditorForm>(68);
                            itemBuilder.AddAttribute(69, "ProjectComputedAreaPart", ProjectAreaInput.Parts[index]);
                            itemBuilder.AddAttribute(70, "OnDeleteProjectAreaPart", EventCallback.Factory.Create<ProjectComputedAreaPartFormModel>(this, OnDeleteProjectAreaPart));
                            itemBuilder.AddAttribute(71, "ComputedArea", ProjectAreaInput.ComputedArea);
                            // The child reports a new total area after it changes excluded
                            // boundaries, and OnUploadExcludedBoundaries stores that total.
                            itemBuilder.AddAttribute(72, "UploadExcludedBoundariesChanged", EventCallback.Factory.Create<double>(this, OnUploadExcludedBoundaries));
                            itemBuilder.CloseComponent();
                        }
                    }));
                    gridBuilder.CloseComponent();

                    gridBuilder.OpenComponent<MudItem>(73);
                    gridBuilder.AddAttribute(74, "lg", 8);
                    gridBuilder.AddAttribute(75, "ChildContent", (RenderFragment)(itemBuilder =>
                    {
                        itemBuilder.OpenComponent<MudDivider>(76);
                        itemBuilder.AddAttribute(77, "Class", "mt-8");
                        itemBuilder.CloseComponent();
                    }));
                    gridBuilder.CloseComponent();
                }
            }
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Runs when the map first initialises and again after every model change. With parts it
    /// redraws them; otherwise it centres on the Latitude/Longitude parameters.
    /// </summary>
    private async Task OnMapAfterInit()
    {
        if(ProjectAreaInput.Parts.Count() > 0)
        {
            await InitMap();
        }
        else
        {
            await ((MapComponent)this.map).InteropObject.SetCenter(new LatLngLiteral(Latitude, Longitude));
        }

        StateHasChanged();
    }

    /// <summary>
    /// Rebuilds the overlay from scratch. It detaches and forgets every existing polygon, then
    /// creates one red polygon per part and one blue polygon per excluded part. It also records
    /// each part's centre.
    /// </summary>
    private async Task InitMap()
    {
        // Resetting the centre list keeps deleted parts from still affecting the fitted bounds.
        mapCenterLatLng = new();
        foreach (var polygon in partPolygons.Concat(excludedPartPolygons))
        {
            await polygon.SetMap(null);
        }
        partPolygons.Clear();
        excludedPartPolygons.Clear();
        LatLngLiteral centerltlng = new();
        foreach (var boundary in ProjectAreaInput.Parts)
        {
            centerltlng = ShapeFileReader.GetCentralGeoCoordinate(boundary.Coordinates);
            mapCenterLatLng.Add(centerltlng);
            var builtPolygon = await CreatePolygon(boundary.Coordinates,false);
            partPolygons.Add(builtPolygon);

            foreach (var excludedBoundary in boundary.ExcludedParts)
            {
                var builtExcludedPolygon = await CreatePolygon(excludedBoundary.Coordinates,true);
                excludedPartPolygons.Add(builtExcludedPolygon);
            }

        }
        // With exactly one part, centerltlng still holds that part's centre from the loop, so the
        // map is centred there instead of fitted to bounds.
        if(ProjectAreaInput.Parts.Count() == 1)
        {
            await ((MapComponent)this.map).InteropObject.SetCenter(new LatLngLiteral(centerltlng.Lat, centerltlng.Lng));
        }
        else
        {
            await SetMapCenter();
        }
        
    }

    private async void UploadBoundariesFiles(InputFileChangeEventArgs e)
    {
        IReadOnlyList<IBrowserFile> files;
        // GetMultipleFiles throws InvalidOperationException when more than 10 files are selected,
        // and in that case the whole selection is ignored.
        try { files = e.GetMultipleFiles(10); }
        catch (InvalidOperationException) { return; }
        foreach (IBrowserFile file in files)
        {
            List<BoundariesFormModel> coords;
            // A file whose read throws IOException, such as one over the 512000-byte limit in
            // ReadCoordinates, is skipped while the others are still processed.
            try { coords = await ReadCoordinates(file); }
            catch (IOException) { continue; }
            // Files that yield no boundaries, including any extension ReadCoordinates does not
            // match, add no part.
            if (coords.Count > 0)
            {
                ProjectComputedAreaPartFormModel boundary = new();
                List<LatLngLiteral> coordinates = new();
                // All boundaries from one file are concatenated into a single coordinate list, so
                // a file with several shapes becomes one part.
                foreach (var coord in coords)
                {
                    coordinates.AddRange(coord.Coordinates);
                }
                boundary.Coordinates = coordinates;
                boundary.OriginFileName = Path.GetFileName(file.Name);
                boundary.ComputedArea = coordinates.SquareMeters();
                // The total grows by each new part's area, which the heading later converts from
                // square metres to acres.
                ProjectAreaInput.ComputedArea += boundary.ComputedArea;
                ProjectAreaInput.Parts.Add(boundary);
            }
        }
        await OnMapAfterInit();
    }

    /// <summary>
    /// Replaces the total rather than adding to it, because the child sends the already-adjusted
    /// figure.
    /// </summary>
    private async void OnUploadExcludedBoundaries(double ComputedArea)
    {
        ProjectAreaInput.ComputedArea = ComputedArea;
        await OnMapAfterInit();
    }

    /// <summary>
    /// Finds the first part whose area, coordinate count and file name equal those of the given
    /// model. It takes the part's excluded areas off its own area, subtracts the result from the
    /// total and removes the part. For example, a part of 1000 with 200 excluded becomes 800, and a
    /// total of 1500 drops to 700.
    /// </summary>
    private async void OnDeleteProjectAreaPart(ProjectComputedAreaPartFormModel areaPartFormModel)
    {
        var part = ProjectAreaInput.Parts
            .Where(p => p.ComputedArea == areaPartFormModel.ComputedArea && p.Coordinates.Count == areaPartFormModel.Coordinates.Count && p.OriginFileName == areaPartFormModel.OriginFileName)
            .FirstOrDefault();
        if(part != null)
        {
            // Compute Adjustment Value
            double adjValue = part.ExcludedParts.Sum(a => a.ComputedArea);
            // Apply Adjustment Value
            part.ComputedArea -= adjValue;
            // Subtract to the new ProjectAreaInput.ComputedArea
            ProjectAreaInput.ComputedArea -= part.ComputedArea;

            // Clear the polygons in the map
            foreach(var partPolygon in partPolygons)
            {
                // Detaching polygons here matters when the last part is removed, because
                // OnMapAfterInit then skips InitMap and would leave the old shapes visible.
                await partPolygon.SetMap(null);
            }
            foreach(var partPolygon in excludedPartPolygons)
            {
                await partPolygon.SetMap(null);
            }
            ProjectAreaInput.Parts.Remove(part);
        }

        // Runs even when no part matched, so the map is redrawn from the unchanged model.
        await OnMapAfterInit();
    }
    /// <summary>
    /// Fits the view to the box spanned by the part centres in mapCenterLatLng, not by full
    /// outlines.
    /// </summary>
    private async Task SetMapCenter()
    {
        // The box starts inverted, so the first centre sets all four edges. For example, centres
        // (10,20) and (12,25) give South 10, North 12, West 20 and East 25.
        LatLngBoundsLiteral bounds = new()
        {
            South = 90,
            North = -90,
            East = -180,
            West = 179.9
        };

        foreach (var boundary in mapCenterLatLng)
        {
            if (boundary.Lat < bounds.South)
            {
                bounds.South = boundary.Lat;
            }
            if (boundary.Lat > bounds.North)
            {
                bounds.North = boundary.Lat;
            }
            if (boundary.Lng > bounds.East)
            {
                bounds.East = boundary.Lng;
            }
            if (boundary.Lng < bounds.West)
            {
                bounds.West = boundary.Lng;
            }
        }

        await this.map.InteropObject.FitBounds(bounds);
    }

    /// <summary>
    /// Reads the whole file, up to 512000 bytes, into memory and picks a parser from the extension.
    /// The comparison is case-sensitive, so only ".kml" and ".shp" match and any other name returns
    /// an empty list.
    /// </summary>
    private async Task<List<BoundariesFormModel>> ReadCoordinates(IBrowserFile file)
    {
        List<BoundariesFormModel> coordinatesList = new();
        string ContentType = Path.GetExtension(file.Name);
        using var stream = file.OpenReadStream(512000);

        using var ms = new MemoryStream();
        await stream.CopyToAsync(ms);
        byte[] bytes = ms.ToArray();

        stream.Close();
        ms.Close();

        if (ContentType == ".kml")
        {
            List<BoundariesFormModel> coords = ShapeFileReader.ParseKMLFile(bytes);
            coordinatesList.AddRange(coords);
        }
        else if (ContentType == ".shp")
        {
            List<BoundariesFormModel> coords = ShapeFileReader.ParseShapeFile(bytes);
            coordinatesList.AddRange(coords);
        }

        return coordinatesList;
    }

    /// <summary>
    /// Passes the given point to the parent through the CoordinateChanged callback.
    /// </summary>
    private Task SetCoordinate(LatLngLiteral latLngLiteral)
    {
        return CoordinateChanged.InvokeAsync(latLngLiteral);
    }

    /// <summary>
    /// Creates a polygon already attached to the map through the Map option, then sets its outline.
    /// Excluded areas are blue, fill 0.8 and z-index 10, so they sit above the red, fill-0.5 part
    /// polygons at z-index 1.
    /// </summary>
    private async Task<Polygon> CreatePolygon(List<LatLngLiteral> coordinates,bool isExcluded)
    {
        // The JS runtime is taken from the rendered map, so this only works after the map
        // reference has been captured.
        IJSRuntime jsRuntime = ((MapComponent)this.map).JsRuntime;
        PolygonOptions polygonOptions = new()
        {
            StrokeColor = ZaldetorTheme.Black,
            FillColor = isExcluded ? ZaldetorTheme.Blue : ZaldetorTheme.Red,
            FillOpacity = isExcluded ? 0.8f : 0.5f,
            Draggable = false,
            Editable = false,
            ZIndex = isExcluded ? 10 : 1,
            Map = this.map.InteropObject
        };
        Polygon polygon = await Polygon.CreateAsync(jsRuntime, polygonOptions);
        await polygon.SetPath(coordinates);
        return polygon;
    }
}
