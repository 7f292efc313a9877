/*
 * Pairs an optional error message with a dairy result that starts non-null.
 */
using Zaldetor.Model.CFT.Dairys;

namespace Zaldetor.Web.UI.Commons.Client.CFT.Result
{
    public class DairyResultModel
    {
        public string? Error { get; set; }
        public DairyResult DairyResult { get; set; } = new();
    }
}
