/*
 * Carries a rice form's flooding inputs between the stored Flooding entity and an editable model.
 * One constructor copies an entity in, and ToDbEntity builds a new entity back out. The time value
 * sits in a CommonFormModel, which converts itself in both directions with its own constructor and
 * ToDbEntity. FloodingValidator checks one model, and FloodingListValidator applies it to each
 * item of a list. Both expose ValidateValue, which runs the rules for a single named property and
 * returns only the error messages.
 */
using Zaldetor.Model.CFT.Rices;
using Zaldetor.Web.UI.Commons.Client.CFT.Models.Misc;
using FluentValidation;

namespace Zaldetor.Web.UI.Commons.Client.CFT.Models.Rices;

public class FloodingFormModel
{
	public string before_cultivation { get; set; }

	public string during_cultivation { get; set; }

	/// <summary>
	/// Initialised so that a model made with the parameterless constructor can be bound and
	/// validated, because the validator reads time_under_cultivation without a null check.
	/// </summary>
	public CommonFormModel time_under_cultivation { get; set; } = new();

	public FloodingFormModel()
	{

	}

	/// <summary>
	/// Copies the two text fields directly and wraps the time value in a new CommonFormModel;
	/// neither flooding nor its time_under_cultivation is checked for null.
	/// </summary>
	public FloodingFormModel(Flooding flooding)
	{
		before_cultivation = flooding.before_cultivation;
		during_cultivation = flooding.during_cultivation;
		time_under_cultivation = new(flooding.time_under_cultivation);
	}

	/// <summary>
	/// Builds a fresh entity on every call rather than updating an existing one;
	/// time_under_cultivation must not be null here.
	/// </summary>
	public Flooding ToDbEntity()
	{
		return new Flooding
		{
			before_cultivation = before_cultivation,
			during_cultivation = during_cultivation,
			time_under_cultivation = time_under_cultivation.ToDbEntity()
		};
	}

	public class FloodingValidator : AbstractValidator<FloodingFormModel>
    {
        public FloodingValidator()
        {
            // The value must be present and above zero, so 0 fails both checks.
            RuleFor(x => x.time_under_cultivation.Value)
                .NotEmpty().WithMessage("Time under cultivation is required.").GreaterThan(0).WithMessage("Time under cultivation must be greater than 0.");
            RuleFor(x => x.time_under_cultivation.Unit)
                .NotEmpty().WithMessage("Time under cultivation unit is required.");
            RuleFor(x => x.before_cultivation)
				.NotEmpty().WithMessage("Flooding before cultivation is required.");
			RuleFor(x => x.during_cultivation).NotEmpty().WithMessage("Flooding during cultivation is required.");
		}

		/// <summary>
		/// Casts the object argument to FloodingFormModel, so any other type throws. It then limits
		/// validation to rules matching propertyName, for example "before_cultivation", and returns
		/// an empty array when valid or every error message otherwise.
		/// </summary>
		public Func<object, string, Task<IEnumerable<string>>> ValidateValue =>
			async (model, propertyName) =>
			{
				var result = await ValidateAsync(
					ValidationContext<FloodingFormModel>.CreateWithOptions((FloodingFormModel)model,
						x => x.IncludeProperties(propertyName)));
				if (result.IsValid)
					return Array.Empty<string>();
				return result.Errors.Select(e => e.ErrorMessage);
			};
	}

	/// <summary>
	/// Runs FloodingValidator on each element, so an empty list passes.
	/// </summary>
	public class FloodingListValidator : AbstractValidator<List<FloodingFormModel>>
	{
		public FloodingListValidator()
		{
			RuleForEach(x => x).SetValidator(new FloodingValidator());
		}

		/// <summary>
		/// Same adapter as FloodingValidator.ValidateValue, but the cast is to
		/// List&lt;FloodingFormModel&gt;, so passing a single model throws.
		/// </summary>
		public Func<object, string, Task<IEnumerable<string>>> ValidateValue =>
			async (model, propertyName) =>
			{
				var result = await ValidateAsync(
					ValidationContext<List<FloodingFormModel>>.CreateWithOptions((List<FloodingFormModel>)model,
						x => x.IncludeProperties(propertyName)));
				if (result.IsValid)
					return Array.Empty<string>();
				return result.Errors.Select(e => e.ErrorMessage);
			};
	}
}
