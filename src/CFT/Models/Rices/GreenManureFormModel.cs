/*
 * Maps the green manure amount between the stored GreenManure entity and an editable model. The
 * amount is a CommonFormModel that converts in both directions through its own constructor and
 * ToDbEntity. The nested validator requires a positive value and a unit, and ValidateValue runs
 * only the rules for one named property.
 */
using Zaldetor.Model.CFT.Rices;
using Zaldetor.Web.UI.Commons.Client.CFT.Models.Misc;
using FluentValidation;

namespace Zaldetor.Web.UI.Commons.Client.CFT.Models.Rices;

public class GreenManureFormModel
{
	/// <summary>
	/// Initialised so that a default-constructed model can be validated without a null amount.
	/// </summary>
	public CommonFormModel amount { get; set; } = new();

	public GreenManureFormModel()
	{
	}

	/// <summary>
	/// greenManure and its amount are dereferenced without a null check.
	/// </summary>
	public GreenManureFormModel(GreenManure greenManure)
	{
		amount = new(greenManure.amount);
	}

	public GreenManure ToDbEntity()
	{
		return new GreenManure
		{
			amount = amount.ToDbEntity()
		};
	}

	public class GreenManureValidator : AbstractValidator<GreenManureFormModel>
	{
		public GreenManureValidator()
		{
			// The value must be present and greater than zero, so 0 fails both rules.
			RuleFor(x => x.amount.Value).NotEmpty().WithMessage("Green manure amount is required.").GreaterThan(0)
				.WithMessage("Green manure account must be greater than 0.");
			RuleFor(x => x.amount.Unit).NotEmpty().WithMessage("Green manure amount unit is required.");
		}

		/// <summary>
		/// Casts the object to GreenManureFormModel, so another type throws. It filters the rules
		/// to propertyName, such as "amount.Value", and returns an empty array when valid or each
		/// error message otherwise.
		/// </summary>
		public Func<object, string, Task<IEnumerable<string>>> ValidateValue =>
			async (model, propertyName) =>
			{
				var result = await ValidateAsync(ValidationContext<GreenManureFormModel>.CreateWithOptions(
					(GreenManureFormModel)model,
					x => x.IncludeProperties(propertyName)));
				if (result.IsValid)
					return Array.Empty<string>();
				return result.Errors.Select(e => e.ErrorMessage);
			};
	}
}
