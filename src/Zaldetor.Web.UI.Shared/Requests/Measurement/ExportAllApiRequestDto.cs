/*
 * The list of IDs to export together.
 */
namespace Zaldetor.Web.UI.Shared.Requests.Measurement;

public class ExportAllApiRequestDto
{
    public List<string> Ids { get; set; }
}
