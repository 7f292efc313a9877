/*
 * Holds grazing values for a form and copies them field by field to and from a Grazing entity. The
 * nested validator checks them with FluentValidation, and its ValidateValue checks one named
 * property and returns only that property's messages.
 */
using Zaldetor.Model.CFT.Misc;
using FluentValidation;

namespace Zaldetor.Web.UI.Commons.Client.CFT.Models.Misc
{
	public partial class GrazingFormModel
	{ 
		public int days { get; set; }
		public double hours { get; set; }
		public int category { get; set; }
		public string herd_section { get; set; } = "";
		public double quality { get; set; }

		public GrazingFormModel() { }

		public GrazingFormModel(Grazing grazing)
		{
			this.herd_section = grazing.herd_section;
			this.days = grazing.days;
			this.hours = grazing.hours;
			this.category = grazing.category;
			this.quality = grazing.quality;
		}

		/// <summary>
		/// Builds a new entity from the current values each time it is called.
		/// </summary>
		public Grazing ToDbEntity()
		{
			Grazing grazing = new Grazing()
			{
				herd_section = this.herd_section,
				days = this.days,
				hours = this.hours,
				category = this.category,
				quality = this.quality,

			};
			return grazing;
		}

		public class GrazingValidator : AbstractValidator<GrazingFormModel>
		{ 
			public GrazingValidator()
			{
				// Days must pass NotEmpty and fall within 0 to 365 inclusive; for example, 400
				// passes NotEmpty but fails the range message.
				RuleFor(x => x.days).NotEmpty().WithMessage("The days of grazing are required.")
					.Must(x => x >= 0 && x <= 365).WithMessage("The days of grazing must be between 0 and 365.");
				// Hours is a double capped at 24 inclusive, so 24.5 fails the second check.
				RuleFor(x => x.hours).Must(x => x >= 0).WithMessage("The hours of grazing must be greater than or equal to 0.")
					.Must(x => x >= 0 && x <= 24).WithMessage("The hours of grazing must be between 0 and 24.");
				RuleFor(x=>x.category).NotEmpty().WithMessage("Grazing type is required.");
				RuleFor(x => x.quality).NotEmpty().WithMessage("A valid grazing quality should be selected.").GreaterThan(0).WithMessage("A valid grazing quality should be selected.");
            }
			/// <summary>
			/// The model is cast to GrazingFormModel, and IncludeProperties runs only the rules for
			/// propertyName; an empty array means that field is valid.
			/// </summary>
			public Func<object, string, Task<IEnumerable<string>>> ValidateValue => async (model, propertyName) =>
			{
				var result = await ValidateAsync(ValidationContext<GrazingFormModel>.CreateWithOptions((GrazingFormModel)model, x => x.IncludeProperties(propertyName)));
				if (result.IsValid)
					return Array.Empty<string>();
				return result.Errors.Select(e => e.ErrorMessage);
			};
		}
	}
}
