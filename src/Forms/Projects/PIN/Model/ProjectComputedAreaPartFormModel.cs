/*
 * Holds one imported boundary part: its source file name, its area and its outline as map
 * coordinates. It converts the coordinates between the map library's LatLngLiteral and the stored
 * Coordinate type, and Validate checks the area and that the outline has enough points.
 */
using Zaldetor.Model.Projects.PIN;
using GoogleMapsComponents.Maps;
using System.Collections.Generic;

namespace Zaldetor.Web.UI.Commons.Client.Forms.Projects.PIN.Model
{
    public class ProjectComputedAreaPartFormModel
    {
        public ProjectComputedAreaPartFormModel()
        {

        }

        /// <summary>
        /// Each stored coordinate becomes a LatLngLiteral with latitude first and longitude second,
        /// and the point order is preserved.
        /// </summary>
        public ProjectComputedAreaPartFormModel(ProjectComputedAreaPart projectAreaPart)
        {
            OriginFileName = projectAreaPart.OriginFileName;
            ComputedArea = projectAreaPart.ComputedArea;
            Coordinates = projectAreaPart.Coordinates.ConvertAll(c => new LatLngLiteral(c.Latitude, c.Longitude));
        }

        public string OriginFileName;
        public double ComputedArea;
        public List<LatLngLiteral> Coordinates = new();
        public List<ProjectComputedAreaPartFormModel> ExcludedParts = new();

        /// <summary>
        /// Converts back point by point, Lat to Latitude and Lng to Longitude, keeping the
        /// outline's order.
        /// </summary>
        public ProjectComputedAreaPart ToDbEntity() => new ProjectComputedAreaPart
        {
            OriginFileName = OriginFileName,
            ComputedArea = ComputedArea,
            Coordinates = Coordinates.ConvertAll(c => new Zaldetor.Model.Misc.Coordinate()
            {
                Latitude = c.Lat,
                Longitude = c.Lng
            })
        };

        /// <summary>
        /// Collects every failing message, or returns an empty list when valid. Fewer than three
        /// coordinates cannot outline an area, so two points fail while three pass.
        /// </summary>
        public List<string> Validate()
        {
            var ret = new List<string>();

            if (ComputedArea <= 0)
            {
                ret.Add("Area must be a positive number.");
            }

            if (Coordinates.Count < 3)
            {
                ret.Add("Please, import the project area boundaries.");
            }

            return ret;
        }
    }
}
