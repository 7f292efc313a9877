/*
 * Holds a from/to pair of strings and copies it unchanged to and from a LandManagementCommon
 * entity; no validation rules are defined for it.
 */
using Zaldetor.Model.CFT.Misc;
using FluentValidation;

namespace Zaldetor.Web.UI.Commons.Client.CFT.Models.Misc
{
    public class LandManagementCommonFormModel
    {
        public string from { set; get; }
        public string to { set; get; }

        public LandManagementCommonFormModel()
        {
        }

        /// <summary>
        /// Reads both fields from the entity, so the argument must not be null.
        /// </summary>
        public LandManagementCommonFormModel(LandManagementCommon landManagementCommon)
        {
            from = landManagementCommon.from;
            to = landManagementCommon.to;
        }

        public LandManagementCommon ToDbEntity()
        {
            return new LandManagementCommon
            {
                from = from,
                to = to,
            };
        }
    }
}
