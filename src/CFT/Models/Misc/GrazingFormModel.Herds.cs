/*
 * Validates the grazing entries of beef and dairy data forms, but only when some grazing entry
 * points to a herd section that has animals. When HaveHerdSection holds, GrazingValidator runs on
 * every grazing item. ValidateValue turns a validator into a per-field callback: it runs only the
 * rules for one property name and returns their messages, or an empty array when valid. The two
 * nested classes differ only in the model type they check.
 */
using Zaldetor.Model.CFT.Misc;
using FluentValidation;
using Zaldetor.Web.UI.Commons.Client.CFT.Models.Dairys;

namespace Zaldetor.Web.UI.Commons.Client.CFT.Models.Misc
{
	public partial class GrazingFormModel
	{
		public class GrazingListValidator : AbstractValidator<Client.CFT.Models.Beefs.BeefDataFormModel>
		{
			public GrazingListValidator()
			{
				When(x => HaveHerdSection(x.herd_sections, x.grazing), () =>
				{
					RuleForEach(x => x.grazing).SetValidator(new GrazingValidator());
				});
			}
			/// <summary>
			/// Each grazing entry is matched to the first herd section whose phase equals its
			/// herd_section, and the result is true as soon as one match has more than 0 animals.
			/// An entry whose phase has 0 animals or no section does not count, and an empty
			/// grazing list gives false, so no grazing rule runs.
			/// </summary>
			public bool HaveHerdSection(List<HerdSectionFormModel> herd_sections, List<GrazingFormModel> grazing)
			{
				foreach (GrazingFormModel g in grazing)
				{
					var herd_section = herd_sections.Where(c => c.phase == g.herd_section).FirstOrDefault();
					if (herd_section != null && herd_section.animals > 0)
						return true;
				}
				return false;
			}

			/// <summary>
			/// The model arrives as object and is cast to BeefDataFormModel, so any other type
			/// throws.
			/// </summary>
			public Func<object, string, Task<IEnumerable<string>>> ValidateValue => async (model, propertyName) =>
			{
				var result = await ValidateAsync(ValidationContext<Client.CFT.Models.Beefs.BeefDataFormModel>.CreateWithOptions((Client.CFT.Models.Beefs.BeefDataFormModel)model, x => x.IncludeProperties(propertyName)));
				if (result.IsValid)
					return Array.Empty<string>();
				return result.Errors.Select(e => e.ErrorMessage);
			};
		}

		public class GrazingDairyListValidator : AbstractValidator<Client.CFT.Models.Dairys.DairyDataFormModel>
		{
			public GrazingDairyListValidator()
			{
				When(x => HaveHerdSection(x.herd_sections, x.grazing), () =>
				{
					RuleForEach(x => x.grazing).SetValidator(new GrazingValidator());
				});
			}
			public bool HaveHerdSection(List<HerdSectionFormModel> herd_sections, List<GrazingFormModel> grazing)
			{
				foreach (GrazingFormModel g in grazing)
				{
					var herd_section = herd_sections.Where(c => c.phase == g.herd_section).FirstOrDefault();
					if (herd_section != null && herd_section.animals > 0)
						return true;
				}
				return false;
			}

			public Func<object, string, Task<IEnumerable<string>>> ValidateValue => async (model, propertyName) =>
			{
				var result = await ValidateAsync(ValidationContext<Client.CFT.Models.Dairys.DairyDataFormModel>.CreateWithOptions((Client.CFT.Models.Dairys.DairyDataFormModel)model, x => x.IncludeProperties(propertyName)));
				if (result.IsValid)
					return Array.Empty<string>();
				return result.Errors.Select(e => e.ErrorMessage);
			};
		}
	}
}
