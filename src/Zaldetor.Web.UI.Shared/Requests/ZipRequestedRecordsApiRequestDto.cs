/*
 * Carries one string list, RequestedRecords, null until assigned.
 */
namespace Zaldetor.Web.UI.Shared.Requests;

public class ZipRequestedRecordsApiRequestDto
{
    public List<string> RequestedRecords { get; set; }
}
