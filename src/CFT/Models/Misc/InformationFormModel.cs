/*
 * Carries the cft_version value between an Information entity and a form, copying it in through
 * the constructor and back out through ToDbEntity.
 */
using Zaldetor.Model.CFT.Misc;

namespace Zaldetor.Web.UI.Commons.Client.CFT.Models.Misc
{
	public class InformationFormModel
	{
		public string cft_version { get; set; }

		public InformationFormModel() { }

		public InformationFormModel(Information information)
		{
			this.cft_version = information.cft_version;
		}
		public Information ToDbEntity()
		{
			Information info = new Information()
			{ 
				cft_version = this.cft_version,
			};
			return info;
		}
	}
}
