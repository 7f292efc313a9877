/*
 * Groups timeline entries under one section's text and status; the entry list is a public field
 * that starts empty.
 */
namespace Zaldetor.Web.UI.Commons.Client.Input;

public class TimelineWithSectionModel
{
    public List<TimelineModel> TimelineModels = new List<TimelineModel>();
    public string Content { get; set; }
    public bool IsShowStatusIcon { get; set; }
    public string Status { get; set; }
}
