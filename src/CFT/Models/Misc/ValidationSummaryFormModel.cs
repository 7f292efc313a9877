/*
 * Pairs a property name with one validation error message for display.
 */
namespace Zaldetor.Web.UI.Commons.Client.CFT.Models.Misc
{
    public class ValidationSummaryFormModel
    {
        public string PropertyName;
        public string ErrorMessage;
    }
}
