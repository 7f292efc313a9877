/*
 * Shows a read-only summary of one project area field: its name, its net, gross and excluded areas
 * in acres or hectares, a boundary download button and, when there are boundaries, a Google map of
 * them. BuildRenderTree builds the markup by hand and takes its area labels from GetReportedArea,
 * GetComputedArea and GetExcludedArea. The map's OnAfterInit calls OnMapAfterInit, which draws a
 * red polygon for each boundary and a blue one for each excluded part, then sets zoom and center.
 * GetProjectAreaFieldFormInput swaps in new input and runs the same drawing. Drawn polygons
 * collect in partPolygons and excludedPartPolygons, and only RemoveMapPolygons empties them, so a
 * caller redrawing for new input calls it first or the old shapes stay on the map.
 */
using Zaldetor.CosmosDB.Extensions;
using Zaldetor.Model.Projects;
using Zaldetor.Web.UI.Commons.Client.BrowserTime;
using Zaldetor.Web.UI.Commons.Client.Import.ShapefileParser;
using Zaldetor.Web.UI.Commons.Client.Services;
using Zaldetor.Web.UI.Commons.Client.Shared.Misc;
using Zaldetor.Web.UI.Commons.Client.Theme;
using Zaldetor.Web.UI.Shared;
using Zaldetor.Web.UI.Shared.Geometry;
using GoogleMapsComponents;
using GoogleMapsComponents.Maps;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;
using MudBlazor;

namespace Zaldetor.Web.UI.Commons.Client.Shared.SupportingDocuments
{
    public class ProjectAreaFieldView : ComponentBase
    {
        /// <summary>
        /// SVG markup handed to LoadingButton as its Icon.
        /// </summary>
        private const string DownloadIcon = "<g><path d=\"M0,0h24v24H0V0z\" fill=\"none\"/></g><g><path d=\"M18,2h-8L4,8v12c0,1.1,0.9,2,2,2h12c1.1,0,2-0.9,2-2V4C20,2.9,19.1,2,18,2z M12,17l-4-4h3V9.02L13,9v4h3L12,17z\"/></g>";

        [Parameter]
        public ProjectAreaField ProjectAreaFieldFormInput { get; set; } = new();

        [Parameter]
        public string DisplayUnit { get; set; } = "";

        [Parameter]
        public EventCallback OnDownloadBoundariesDocument { get; set; }

        [Parameter]
        public EventCallback OnDownloadExludedBoundariesDocument { get; set; }

        [Parameter]
        public EventCallback OnDownloadProjectAreaOwnershipDocument { get; set; }

        [Parameter]
        public EventCallback OnDownloadProjectAreaPermissionDocument { get; set; }

        /// <summary>
        /// Replaced by the reference capture in BuildRenderTree; OnMapAfterInit checks its
        /// InteropObject before drawing.
        /// </summary>
        private GoogleMap map = new();
        /// <summary>
        /// Starting view before anything is drawn; OnMapAfterInit later changes zoom and center
        /// through the interop object.
        /// </summary>
        private MapOptions mapOptions = new()
        {
            Zoom = 14,
            Center = new LatLngLiteral(0, 0),
            MapTypeId = MapTypeId.Roadmap,
        };
        private List<Polygon> partPolygons = new();
        private List<Polygon> excludedPartPolygons = new();
        /// <summary>
        /// Holds the centroid of each drawn boundary. OnMapAfterInit rebuilds it on every run, and
        /// SetMapCenter reads it to fit the bounds.
        /// </summary>
        private List<LatLngLiteral> mapCenterLatLng = new();

        /// <summary>
        /// Each call site uses a fixed literal sequence number so the renderer can diff frames. New
        /// elements need their own unique numbers, not numbers based on position.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MudPaper>(0);
            builder.AddAttribute(1, "Class", "pa-4");
            builder.AddAttribute(2, "Elevation", 0);
            builder.AddAttribute(3, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenElement(4, "div");
                content.AddAttribute(5, "class", "center-content-vertical spread-content mb-2");
                content.OpenComponent<MudText>(6);
                content.AddAttribute(7, "Typo", Typo.subtitle2);
                content.AddAttribute(8, "ChildContent", (RenderFragment)(label => label.AddMarkupContent(9, "<b>Farm/Ranch Name: </b>")));
                content.CloseComponent();
                content.OpenComponent<MudText>(10);
                content.AddAttribute(11, "Class", "text-left ml-2");
                content.AddAttribute(12, "Typo", Typo.subtitle2);
                content.AddAttribute(13, "ChildContent", (RenderFragment)(value => value.AddContent(14, ProjectAreaFieldFormInput.Name)));
                content.CloseComponent();
                content.CloseElement();

                content.OpenElement(15, "div");
                content.AddAttribute(16, "class", "center-content-vertical spread-content mb-2");
                content.OpenComponent<MudText>(17);
                content.AddAttribute(18, "Typo", Typo.subtitle2);
                content.AddAttribute(19, "ChildContent", (RenderFragment)(label => label.AddMarkupContent(20, "<b>Project Area:</b>")));
                content.CloseComponent();
                content.OpenComponent<MudText>(21);
                content.AddAttribute(22, "Class", "text-left ml-2");
                content.AddAttribute(23, "Typo", Typo.subtitle2);
                content.AddAttribute(24, "ChildContent", (RenderFragment)(value => value.AddContent(25, GetReportedArea())));
                content.CloseComponent();
                content.CloseElement();

                content.OpenElement(26, "div");
                content.AddAttribute(27, "class", "center-content-vertical spread-content mb-2");
                content.OpenComponent<MudText>(28);
                content.AddAttribute(29, "Typo", Typo.subtitle2);
                content.AddAttribute(30, "ChildContent", (RenderFragment)(label => label.AddMarkupContent(31, "<b>Field Area:</b>")));
                content.CloseComponent();
                content.OpenComponent<MudText>(32);
                content.AddAttribute(33, "Class", "text-left ml-2");
                content.AddAttribute(34, "Typo", Typo.subtitle2);
                content.AddAttribute(35, "ChildContent", (RenderFragment)(value => value.AddContent(36, GetComputedArea())));
                content.CloseComponent();
                content.CloseElement();

                content.OpenElement(37, "div");
                content.AddAttribute(38, "class", "center-content-vertical spread-content mb-2");
                content.OpenComponent<MudText>(39);
                content.AddAttribute(40, "Typo", Typo.subtitle2);
                content.AddAttribute(41, "ChildContent", (RenderFragment)(label => label.AddMarkupContent(42, "<b>Excluded Area:</b>")));
                content.CloseComponent();
                content.OpenComponent<MudText>(43);
                content.AddAttribute(44, "Class", "text-left ml-2");
                content.AddAttribute(45, "Typo", Typo.subtitle2);
                content.AddAttribute(46, "ChildContent", (RenderFragment)(value => value.AddContent(47, GetExcludedArea())));
                content.CloseComponent();
                content.CloseElement();

                // Counts boundaries that have a Source. Zero disables the download button and
                // hides the last-updated line.
                int sourcedBoundaries = ProjectAreaFieldFormInput.Boundaries.Where(x => x.Source != null).Count();

                content.OpenComponent<LoadingButton>(48);
                content.AddAttribute(49, "ShowIcon", true);
                content.AddAttribute(50, "Icon", DownloadIcon);
                content.AddAttribute(51, "ButtonType", ButtonType.Button);
                content.AddAttribute(52, "Variant", Variant.Filled);
                content.AddAttribute(53, "Color", Color.Primary);
                content.AddAttribute(54, "Class", "mt-2");
                content.AddAttribute(55, "IsDisabled", sourcedBoundaries <= 0);
                content.AddAttribute(56, "OnClick", EventCallback.Factory.Create<string>(this, OnDownloadBoundaries));
                content.AddAttribute(57, "Text", "Download Boundaries");
                content.AddAttribute(58, "LoadingText", "Downloading Boundaries");
                content.CloseComponent();

                if (sourcedBoundaries > 0)
                {
                    content.OpenComponent<MudText>(59);
                    content.AddAttribute(60, "Typo", Typo.subtitle2);
                    content.AddAttribute(61, "Class", "font-italic mb-2 mt-2");
                    content.AddAttribute(62, "ChildContent", (RenderFragment)(updated =>
                    {
                        updated.AddMarkupContent(63, "\r\n            Last Updated At:\r\n            ");
                        updated.OpenComponent<ToLocal>(64);
                        // Takes SourceUpdatedAt from the first boundary with a Source. This branch
                        // runs only when such a boundary exists, so FirstOrDefault finds a real
                        // entry.
                        updated.AddAttribute(65, "DateTime", ProjectAreaFieldFormInput.Boundaries.Where(x => x.Source != null).Select(x => x.SourceUpdatedAt).FirstOrDefault().ToLocalDateTime());
                        updated.CloseComponent();
                    }));
                    content.CloseComponent();
                }

                // The map renders only when at least one boundary exists, so with none OnAfterInit
                // never fires and nothing is drawn.
                if (ProjectAreaFieldFormInput.Boundaries.Any())
                {
                    content.OpenElement(66, "div");
                    content.AddAttribute(67, "class", "h-265 mb-4 mt-4");
                    content.OpenComponent<GoogleMap>(68);
                    content.AddAttribute(69, "Id", "map");
                    content.AddAttribute(70, "Options", mapOptions);
                    content.AddAttribute(71, "Height", "100%");
                    content.AddAttribute(72, "OnAfterInit", EventCallback.Factory.Create(this, OnMapAfterInit));
                    // Keeps map pointing at the rendered component so later interop calls reach
                    // it.
                    content.AddComponentReferenceCapture(73, component => map = (GoogleMap)component);
                    content.CloseComponent();
                    content.CloseElement();
                }
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Entry point for a parent holding a component reference. It sets the field, redraws the
        /// map, then requests a rerender so the labels and button state follow the new data.
        /// Because it is async void, the caller cannot await it.
        /// </summary>
        public async void GetProjectAreaFieldFormInput(ProjectAreaField projectAreaFieldFormInput)
        {
            ProjectAreaFieldFormInput = projectAreaFieldFormInput;
            await OnMapAfterInit();
            StateHasChanged();
        }

        private async Task OnMapAfterInit()
        {
            // Does nothing until the map has its interop object, so a call made before the map
            // initializes only updates the labels.
            if (map != null && map.InteropObject != null)
            {
                double square = 0;

                if (ProjectAreaFieldFormInput.Boundaries.Count > 0)
                {
                    // Resets the zoom to 14 first. With a single boundary, this zoom and the last
                    // SetCenter call are the final view.
                    await map.InteropObject.SetZoom(14);

                    mapCenterLatLng = new();
                    foreach (ProjectAreaFieldBoundaries b in ProjectAreaFieldFormInput.Boundaries)
                    {
                        List<LatLngLiteral> cordinates = b.Boundaries.ToGoogleCoordinates();
                        LatLngLiteral centerltlng = ShapeFileReader.GetCentralGeoCoordinate(cordinates);
                        // A boundary whose centroid comes back NaN is skipped entirely: it is not
                        // centered on, not drawn and not added to the area total.
                        if (!double.IsNaN(centerltlng.Lat) && !double.IsNaN(centerltlng.Lng))
                        {
                            // Centers on each centroid in turn. With several boundaries the last
                            // valid one holds until SetMapCenter fits them all.
                            await map.InteropObject.SetCenter(new LatLngLiteral(centerltlng.Lat, centerltlng.Lng));
                            mapCenterLatLng.Add(centerltlng);
                            square += cordinates.SquareMeters();
                            Polygon polygon = await CreatePolygon(cordinates, false);
                            partPolygons.Add(polygon);
                        }
                    }

                    // Excluded parts are drawn without the NaN check, and only when at least one
                    // boundary exists.
                    foreach (var i in ProjectAreaFieldFormInput.Excluded)
                    {
                        List<LatLngLiteral> cordinates = i.Boundaries.ToGoogleCoordinates();
                        Polygon polygon = await CreatePolygon(cordinates, true);
                        excludedPartPolygons.Add(polygon);
                    }

                    // With several boundaries, MaxZoom is first capped from the summed area,
                    // FitBounds runs under that cap, and then the cap is removed so the user can
                    // zoom freely. Clearing MaxZoom before FitBounds would let the fit zoom in
                    // past the cap.
                    if (ProjectAreaFieldFormInput.Boundaries.Count > 1)
                    {
                        await SetMapZoom(square);
                        await SetMapCenter();

                        if (map != null && map.Options != null)
                        {
                            map.Options.MaxZoom = null;
                            await map.InteropObject.SetOptions(map.Options);
                        }
                    }
                }
                else
                {
                    // With no boundaries, the view is reset to the whole world at zoom 1.
                    await map.InteropObject.SetZoom(1);
                    await map.InteropObject.SetCenter(new LatLngLiteral(0, 0));
                }
            }
        }


        /// <summary>
        /// Detaches every drawn polygon with SetMap(null) and starts new empty lists.
        /// OnMapAfterInit never clears these lists itself.
        /// </summary>
        public async Task RemoveMapPolygons()
        {

            foreach (var polygon in partPolygons)
            {
                await polygon.SetMap(null);
            }
            foreach (var polygon in excludedPartPolygons)
            {
                await polygon.SetMap(null);
            }
            partPolygons = new();
            excludedPartPolygons = new();
        }

        private async Task SetMapCenter()
        {
            // The bounds start inverted, with south above north and east below west, so the first
            // centroid overwrites every edge. Example: centroids (10, 20) and (12, 25) give South
            // 10, North 12, West 20, East 25.
            LatLngBoundsLiteral latLngBounds = new()
            {
                South = 90,
                North = -90,
                East = -180,
                West = 179.9
            };

            foreach (var latLng in mapCenterLatLng)
            {
                if (latLng.Lat < latLngBounds.South)
                {
                    latLngBounds.South = latLng.Lat;
                }

                if (latLng.Lat > latLngBounds.North)
                {
                    latLngBounds.North = latLng.Lat;
                }

                if (latLng.Lng > latLngBounds.East)
                {
                    latLngBounds.East = latLng.Lng;
                }

                if (latLng.Lng < latLngBounds.West)
                {
                    latLngBounds.West = latLng.Lng;
                }
            }
            // The bounds cover only the centroids, not the polygon outlines, so shapes can extend
            // past the fitted view.
            await map.InteropObject.FitBounds(latLngBounds);
        }

        /// <summary>
        /// Maps the summed SquareMeters total to a MaxZoom cap, with larger areas getting a lower
        /// cap. Example: 2,500,000 falls in the third band and gives 12. A value of 7,500,000 falls
        /// to the default of 1, as does any value outside every band, such as a negative total or
        /// NaN.
        /// </summary>
        private async Task SetMapZoom(double square)
        {
            if (map.Options != null)
            {
                switch (square)
                {
                    case double n when (n >= 0 && n <= 1200000):
                        map.Options.MaxZoom = 14;
                        break;
                    case double n when (n > 1200000 && n <= 2000000):
                        map.Options.MaxZoom = 13;
                        break;
                    case double n when (n > 2000000 && n <= 3000000):
                        map.Options.MaxZoom = 12;
                        break;
                    case double n when (n > 3000000 && n <= 4000000):
                        map.Options.MaxZoom = 11;
                        break;
                    case double n when (n > 4000000 && n <= 5000000):
                        map.Options.MaxZoom = 10;
                        break;
                    case double n when (n > 5000000 && n <= 6000000):
                        map.Options.MaxZoom = 9;
                        break;
                    case double n when (n > 6000000 && n <= 7000000):
                        map.Options.MaxZoom = 8;
                        break;
                    default:
                        map.Options.MaxZoom = 1;
                        break;
                }

                // Pushes the changed options to the live map; setting MaxZoom on the C# object
                // alone has no effect on the map.
                await map.InteropObject.SetOptions(map.Options);
            }
        }

        /// <summary>
        /// Net area is the sum of boundary areas minus the sum of excluded areas, converted to the
        /// display unit. Example: boundaries of 50,000 and 30,000 with 10,000 excluded give 70,000
        /// before conversion. The "0.##" format prints at most two decimals with no trailing zeros,
        /// and "s" is always appended.
        /// </summary>
        public string GetReportedArea()
        {
            double totalArea = ProjectAreaFieldFormInput.Boundaries.Sum(c => c.Area) - ProjectAreaFieldFormInput.Excluded.Sum(c => c.Area);
            if (DisplayUnit == "acre")
            {
                totalArea = totalArea.SqmToAcre();
            }
            else
            {
                totalArea = totalArea.SqmToHectare();
            }
            return totalArea.ToString("0.##") + " " + (DisplayUnit == "acre" ? "acre" : "hectare") + "s";
        }

        /// <summary>
        /// Gross area of the boundaries alone, with the same unit and format rules as
        /// GetReportedArea.
        /// </summary>
        public string GetComputedArea()
        {
            double totalArea = ProjectAreaFieldFormInput.Boundaries.Sum(c => c.Area);
            if (DisplayUnit == "acre")
            {
                totalArea = totalArea.SqmToAcre();
            }
            else
            {
                totalArea = totalArea.SqmToHectare();
            }
            return totalArea.ToString("0.##") + " " + (DisplayUnit == "acre" ? "acre" : "hectare") + "s";
        }

        /// <summary>
        /// The excluded total, with each branch writing its unit suffix out literally. An empty
        /// Excluded list sums to 0.
        /// </summary>
        public string GetExcludedArea()
        {
            double totalArea = ProjectAreaFieldFormInput.Excluded.Sum(rt => rt.Area);
            if (DisplayUnit == "acre")
            {
                totalArea = totalArea.SqmToAcre();
                return totalArea.ToString("0.##") + " acres";
            }
            else
            {
                totalArea = totalArea.SqmToHectare();
                return totalArea.ToString("0.##") + " hectares";
            }
        }

        /// <summary>
        /// Forwards the button click to the parent. An EventCallback with no delegate set completes
        /// without doing anything.
        /// </summary>
        private async Task OnDownloadBoundaries()
        {
            await OnDownloadBoundariesDocument.InvokeAsync();
        }

        /// <summary>
        /// Each of these forwards to its matching parent callback in the same way as
        /// OnDownloadBoundaries.
        /// </summary>
        private async Task OnDownloadExcludedBoundariesDocument()
        {
            await OnDownloadExludedBoundariesDocument.InvokeAsync();
        }

        private async Task OnDownloadOwnershipDocument()
        {
            await OnDownloadProjectAreaOwnershipDocument.InvokeAsync();
        }

        private async Task OnDownloadPermissionDocument()
        {
            await OnDownloadProjectAreaPermissionDocument.InvokeAsync();
        }

        /// <summary>
        /// Builds one polygon that is already attached to the map through the Map option, then sets
        /// its path. Excluded parts use a blue fill at 0.8 opacity and ZIndex 10, so they sit above
        /// the red boundary fills at ZIndex 1.
        /// </summary>
        private async Task<Polygon> CreatePolygon(List<LatLngLiteral> coordinates, bool isExcluded)
        {
            // Uses the map's own JS runtime, so this relies on map being the captured, initialized
            // component.
            IJSRuntime jsRuntime = map.JsRuntime;
            PolygonOptions polygonOptions = new()
            {
                StrokeColor = ZaldetorTheme.Black,
                FillColor = isExcluded ? ZaldetorTheme.Blue : ZaldetorTheme.Red,
                FillOpacity = isExcluded ? 0.8f : 0.5f,
                Draggable = false,
                Editable = false,
                ZIndex = isExcluded ? 10 : 1,
                Map = map.InteropObject
            };
            Polygon polygon = await Polygon.CreateAsync(jsRuntime, polygonOptions);
            await polygon.SetPath(coordinates);
            return polygon;
        }

    }
}
