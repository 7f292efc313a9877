// Stand-in for the BlazorGoogleMaps package (namespaces GoogleMapsComponents, GoogleMapsComponents.Maps,
// GoogleMapsComponents.Maps.Coordinates). No map is drawn: GoogleMap renders the plain div a real map
// would fill, and its InteropObject, markers and polygons only record what they are told.
// Only the members the library calls.
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;
using GoogleMapsComponents.Maps;

namespace GoogleMapsComponents
{
    public class MapComponent : ComponentBase
    {
        [Inject] public IJSRuntime JsRuntime { get; protected set; }

        /// <summary>The map object; null until the component has first rendered.</summary>
        public Map InteropObject { get; protected set; }
    }

    public class GoogleMap : MapComponent
    {
        [Parameter] public string Id { get; set; }
        [Parameter] public MapOptions Options { get; set; }
        [Parameter] public string Height { get; set; }
        [Parameter] public EventCallback OnAfterInit { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "id", Id);
            builder.AddAttribute(2, "style", string.IsNullOrEmpty(Height) ? null : $"height: {Height};");
            builder.CloseElement();
        }

        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                InteropObject = new Map(Options);
                await OnAfterInit.InvokeAsync();
            }
        }
    }
}

namespace GoogleMapsComponents.Maps
{
    public class LatLngLiteral
    {
        public LatLngLiteral()
        {
        }

        public LatLngLiteral(double lat, double lng)
        {
            Lat = lat;
            Lng = lng;
        }

        public double Lat { get; set; }
        public double Lng { get; set; }
    }

    public class LatLngBoundsLiteral
    {
        public double North { get; set; }
        public double South { get; set; }
        public double East { get; set; }
        public double West { get; set; }
    }

    public enum MapTypeId
    {
        Roadmap,
        Hybrid
    }

    public class MapOptions
    {
        public int? Zoom { get; set; }
        public int? MaxZoom { get; set; }
        public LatLngLiteral Center { get; set; }
        public MapTypeId MapTypeId { get; set; }
    }

    /// <summary>The map behind a GoogleMap component: it keeps what it is told.</summary>
    public class Map
    {
        public Map(MapOptions options)
        {
            Options = options;
            Center = options?.Center;
            Zoom = options?.Zoom;
        }

        public Guid Id { get; } = Guid.NewGuid();
        public MapOptions Options { get; private set; }
        public LatLngLiteral Center { get; private set; }
        public int? Zoom { get; private set; }
        public LatLngBoundsLiteral Bounds { get; private set; }

        public Task SetCenter(LatLngLiteral center)
        {
            Center = center;
            return Task.CompletedTask;
        }

        public Task SetZoom(int zoom)
        {
            Zoom = zoom;
            return Task.CompletedTask;
        }

        public Task SetOptions(MapOptions options)
        {
            // Center and Zoom keep their old values in this stub even when the new options carry
            // them, whereas Google Maps' setOptions applies those options to the map as well.
            Options = options;
            return Task.CompletedTask;
        }

        public Task FitBounds(LatLngBoundsLiteral bounds)
        {
            Bounds = bounds;
            // In this stub only the centre follows the bounds, as the plain midpoint of their
            // edges, and Zoom is left unchanged, whereas Google Maps' fitBounds also sets the zoom
            // so the bounds fit.
            Center = new LatLngLiteral((bounds.North + bounds.South) / 2, (bounds.East + bounds.West) / 2);
            return Task.CompletedTask;
        }
    }

    public class Icon
    {
        public string Url { get; set; }
    }

    public class MarkerOptions
    {
        public Icon Icon { get; set; }
        public bool? Draggable { get; set; }
        public bool? Clickable { get; set; }
        public Map Map { get; set; }
        public LatLngLiteral Position { get; set; }
        public int? ZIndex { get; set; }
    }

    public class Marker
    {
        private Marker(MarkerOptions options)
        {
            Options = options;
        }

        public MarkerOptions Options { get; }

        public static Task<Marker> CreateAsync(IJSRuntime jsRuntime, MarkerOptions options) =>
            Task.FromResult(new Marker(options));
    }

    public class PolygonOptions
    {
        public string StrokeColor { get; set; }
        public string FillColor { get; set; }
        public float? FillOpacity { get; set; }
        public bool? Draggable { get; set; }
        public bool? Editable { get; set; }
        public int? ZIndex { get; set; }
        public Map Map { get; set; }
    }

    public class Polygon
    {
        private Map map;

        private Polygon(PolygonOptions options)
        {
            Options = options;
            map = options?.Map;
        }

        public PolygonOptions Options { get; }
        public List<LatLngLiteral> Path { get; private set; } = new();

        public static Task<Polygon> CreateAsync(IJSRuntime jsRuntime, PolygonOptions options) =>
            Task.FromResult(new Polygon(options));

        public Task SetPath(IEnumerable<LatLngLiteral> path)
        {
            Path = path?.ToList() ?? new();
            return Task.CompletedTask;
        }

        public Task SetMap(Map map)
        {
            this.map = map;
            return Task.CompletedTask;
        }

        public Map GetMap() => map;
    }
}

namespace GoogleMapsComponents.Maps.Coordinates
{
    // The library imports this namespace but uses none of its types; this one only makes it exist.
    internal static class NamespaceMarker
    {
    }
}
