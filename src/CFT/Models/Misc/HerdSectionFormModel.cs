/*
 * Maps one herd section between a form and a HerdSection entity, converting its three weights
 * through CommonFormModel in both directions. HerdSectionValidator checks one section's counts and
 * weight values against fixed bounds. HerdSectionListValidator requires at least one section with
 * animals and runs HerdSectionValidator on every element. Each validator exposes ValidateValue so
 * a caller can validate a single named property and receive only its error messages.
 */
using Zaldetor.Model.CFT.Misc;
using FluentValidation;

namespace Zaldetor.Web.UI.Commons.Client.CFT.Models.Misc
{
	public class HerdSectionFormModel
	{
		/// <summary>
		/// phase has no initializer, so it stays null after the parameterless constructor until
		/// assigned, and the NotEmpty rule rejects that.
		/// </summary>
		public string phase { get; set; }
		public int animals { get; set; }
		/// <summary>
		/// The weights start as new instances because ToDbEntity and the validator rules reach into
		/// them without null checks.
		/// </summary>
		public CommonFormModel live_weight { get; set; } = new();
		public int sold_animals { get; set; }
		public CommonFormModel sold_weight { get; set; } = new();
		public int purchased_animals { get; set; }
		public CommonFormModel purchased_weight { get; set; } = new();

		public HerdSectionFormModel() { }

		public HerdSectionFormModel(HerdSection herdSection)
		{
			this.phase = herdSection.phase;
			this.animals = herdSection.animals;
			this.sold_animals = herdSection.sold_animals;
			this.purchased_animals = herdSection.purchased_animals;
			this.live_weight = new CommonFormModel(herdSection.live_weight);
			this.sold_weight = new CommonFormModel(herdSection.sold_weight);
			this.purchased_weight = new CommonFormModel(herdSection.purchased_weight);
		}

		/// <summary>
		/// Builds a new entity and converts each weight back through its own ToDbEntity, so the
		/// three weight properties must be non-null here.
		/// </summary>
		public HerdSection ToDbEntity()
		{
			HerdSection herdSection = new HerdSection()
			{ 
				phase = this.phase,
				animals = this.animals,
				sold_animals = this.sold_animals,
				purchased_animals = this.purchased_animals,
				live_weight = this.live_weight.ToDbEntity(),
				sold_weight = this.sold_weight.ToDbEntity(),
				purchased_weight = this.purchased_weight.ToDbEntity(),
			};
			return herdSection;
		}

		public class HerdSectionValidator : AbstractValidator<HerdSectionFormModel>
		{
			public HerdSectionValidator()
			{ 
				RuleFor(x => x.phase).NotEmpty().WithMessage("Animal category is required.");
				// GreaterThan and LessThan exclude their bounds, so 1 and 99999 both fail and the
				// accepted on-farm range is 2 to 99998, for both the count and the live weight.
				RuleFor(x => x.animals).NotEmpty().WithMessage("On-farm animals number is required.")
					.GreaterThan(1).WithMessage("On-farm animals number must be greater than 1.")
					.LessThan(99999).WithMessage("On-farm animals number must be less than 99999.");
				RuleFor(x => x.live_weight.Value).NotEmpty().WithMessage("On-farm animals live weight is required.")
					.GreaterThan(1).WithMessage("On-farm animals live weight must be greater than 1.")
					.LessThan(99999).WithMessage("On-farm animals live weight must be less than 99999.");
				// Unlike the on-farm rules, Must(x >= 1) admits 1, so the sold and purchased
				// counts and weights accept 1 to 99998.
				RuleFor(x => x.sold_animals).NotEmpty().WithMessage("Sold animals number is required.")
					.Must(x => x >= 1).WithMessage("Sold animals number must be greater than or equal to 1.")
					.LessThan(99999).WithMessage("Sold animals number must be less than 99999.");
				RuleFor(x => x.sold_weight.Value).NotEmpty().WithMessage("Sold animals finishing weight is required.")
                    .Must(x => x >= 1).WithMessage("Sold animals finishing weight must be greater than or equal to 1.")
					.LessThan(99999).WithMessage("Sold animals finishing weight must be less than 99999.");
				RuleFor(x => x.purchased_animals).NotEmpty().WithMessage("Purchased animals number is required.")
                    .Must(x => x >= 1).WithMessage("Purchased animals number must be greater than or equal to 1.")
					.LessThan(99999).WithMessage("Purchased animals number must be less than 99999.");
				RuleFor(x => x.purchased_weight.Value).NotEmpty().WithMessage("Purchased animals starting weight is required.")
                    .Must(x => x >= 1).WithMessage("Purchased animals staring weight must be greater than or equal to 1.")
					.LessThan(99999).WithMessage("Purchased animals staring weight must be less than 99999.");
			}
			/// <summary>
			/// The model is cast to HerdSectionFormModel, so passing any other type throws
			/// InvalidCastException before validation runs.
			/// </summary>
			public Func<object, string, Task<IEnumerable<string>>> ValidateValue => async (model, propertyName) =>
			{
				var result = await ValidateAsync(ValidationContext<HerdSectionFormModel>.CreateWithOptions((HerdSectionFormModel)model, x => x.IncludeProperties(propertyName)));
				if (result.IsValid)
					return Array.Empty<string>();
				return result.Errors.Select(e => e.ErrorMessage);
			};
		}
		/// <summary>
		/// Validates the whole list: the collection-level rule and the per-element rules both run,
		/// so errors from either can appear together.
		/// </summary>
		public class HerdSectionListValidator : AbstractValidator<List<HerdSectionFormModel>>
		{
			public HerdSectionListValidator()
			{
                // Only one element needs animals above zero; counts of 0, 0 and 5 pass, while an
                // empty list fails because Any finds nothing.
                RuleFor(task => task).Must(coll => coll.Any(item => item.animals > 0))
					.WithMessage("At least one on-farm animal should be present.");
                RuleForEach(x => x).SetValidator(new HerdSectionValidator());
			}
			public Func<object, string, Task<IEnumerable<string>>> ValidateValue => async (model, propertyName) =>
			{
                // Uses the same single-property filtering as the nested validators, but casts the
                // model to the whole list.
                var result = await ValidateAsync(ValidationContext<List<HerdSectionFormModel>>.CreateWithOptions((List<HerdSectionFormModel>)model, x => x.IncludeProperties(propertyName)));
				if (result.IsValid)
					return Array.Empty<string>();
				return result.Errors.Select(e => e.ErrorMessage);
			};
		}
	}
}
