/*
 * Pairs an optional error message with a crop result that starts non-null.
 */
using Zaldetor.Model.CFT.Crops;

namespace Zaldetor.Web.UI.Commons.Client.CFT.Result
{
    public class CropResultModel
    {
        public string? Error { get; set; }
        public CropResult CropResult { get; set; } = new();
    }

}
