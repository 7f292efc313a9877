/*
 * Creates a Google Maps marker whose icon is an inline SVG data URI showing a text label. The SVG
 * template gets a width sized to the text and then the escaped text itself, and the marker is
 * created through the map's JS runtime and attached to that map.
 */
using GoogleMapsComponents;
using GoogleMapsComponents.Maps;
using Microsoft.JSInterop;
using System.Threading.Tasks;
using System;

namespace Zaldetor.Web.UI.Commons.Client.Geometry
{
    public static class MarkerUtils
    {
        public static async Task<Marker> CreateAdvancedMarkerAsync(this GoogleMap map, LatLngLiteral coordinate,
            string content)
        {
            // Create a SVG image with the content in the middle of the "text bubble"
            string svgText = "data:image/svg+xml;charset=UTF-8,%3C%3Fxml%20version%3D%221.0%22%3F%3E%0A%3Csvg%20xmlns%3D%22http%3A%2F%2Fwww.w3.org%2F2000%2Fsvg%22%20width%3D%22100%25%22%20height%3D%2237%22%20viewBox%3D%220%200%20widthToChange%2045%22%3E%0A%3Crect%20width%3D%22100%25%22%20height%3D%2237%22%20rx%3D%2210%22%20fill%3D%22%2314110F%22%20%2F%3E%0A%3Cpath%20d%3D%22M35%2045L27%2037H43L35%2045Z%22%20fill%20%3D%20%22%2314110F%22%20%2F%3E%0A%3Ctext%20x%3D%2250%25%22%20y%3D%2224%22%20text-anchor%3D%22middle%22%20fill%3D%22%23FFF%22%20font-size%3D%2214px%22%20font-family%3D%22sans-serif%22%20font-weight%3D%22bold%22%3E%0AstringToChange%0A%20%3C%2Ftext%3E%0A%3C%2Fsvg%3E";
            // The viewBox width grows by 10 units per character, so a 6-character label gives 60.
            // The width is filled in before the text, so a label that happens to contain the width
            // placeholder word is left as it is.
            svgText = svgText.Replace("widthToChange", (content.Length * 10).ToString());

            LatLngLiteral p = coordinate;
            IJSRuntime jsRuntime = map.JsRuntime;
            Marker marker = await Marker.CreateAsync(jsRuntime, new MarkerOptions
            {
                Icon = new Icon
                {
                    Url = svgText.Replace("stringToChange", Uri.EscapeDataString(System.Security.SecurityElement.Escape(content)))
                },
                Draggable = false,
                Clickable = false,
                Map = map.InteropObject,
                Position = new LatLngLiteral(p.Lat, p.Lng),
                ZIndex = 100
            });

            return marker;
        }
    }
}
