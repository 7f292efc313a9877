/*
 * An array of measurement IDs to fetch.
 */
namespace Zaldetor.Web.UI.Shared.Requests.Measurement;

public class MeasurementsByIdsApiRequestDto
{
    public string[] Ids { get; set; }
}
