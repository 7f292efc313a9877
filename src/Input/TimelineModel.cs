/*
 * Plain data bag for one timeline entry: its position, text and status, several display flags, a
 * list of integer counts, and a page type stored both as a Type and as a name string.
 */
namespace Zaldetor.Web.UI.Commons.Client.Input;

public class TimelineModel
{
    public int Index { get; set; }
    public string Content { get; set; }
    public string Status { get; set; }
    public bool IsActive { get; set; }
    public bool IsShowApproveIcon { get; set; }
    public bool IsShowGHGCount { get; set; }
    public List<int> GHGCounts { get; set; }
    public Type PageType { get; set; }
    public string PageTypeName { get; set; }
    public bool IsPM { get; set; }
}
