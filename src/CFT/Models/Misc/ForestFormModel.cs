using Zaldetor.Model.CFT.Misc;
using FluentValidation;

namespace Zaldetor.Web.UI.Commons.Client.CFT.Models.Misc
{
    /// <summary>
    /// Model class for forest form.
    /// </summary>
    public class ForestFormModel
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        public ForestFormModel() { }
    }
}
