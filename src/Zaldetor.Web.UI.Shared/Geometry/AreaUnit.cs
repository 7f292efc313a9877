/*
 * The two area units available: hectare and acre.
 */
namespace Zaldetor.Web.UI.Shared.Geometry;

public enum AreaUnit
{
    hectare,
    acre
}
