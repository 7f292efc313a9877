/*
 * Holds herd-level beef figures for a form as five nullable doubles. One constructor copies them
 * in from a HerdCharacteristics entity, and ToDbEntity copies them back out to a new entity. The
 * nested validator applies a required check and an upper bound to each figure, and its
 * ValidateValue delegate runs those rules for one named property at a time, returning that
 * property's messages.
 */
using Zaldetor.Model.CFT.Beefs;

using FluentValidation;

namespace Zaldetor.Web.UI.Commons.Client.CFT.Models.Beefs;

public class HerdCharacteristicsFormModel
{
    public double? age_first_calving { get; set; }
    public double? calving_interval { get; set; }
    public double? calving_rate { get; set; }
    public double? replacement_rate { get; set; }
    public double? time_to_slaughter { get; set; }

    public HerdCharacteristicsFormModel()
    {
    }

    /// <summary>
    /// Copies the values field by field; a null argument throws NullReferenceException on the first
    /// read.
    /// </summary>
    public HerdCharacteristicsFormModel(HerdCharacteristics herdCharacteristics)
    {
        this.age_first_calving = herdCharacteristics.age_first_calving;
        this.calving_interval = herdCharacteristics.calving_interval;
        this.calving_rate = herdCharacteristics.calving_rate;
        this.replacement_rate = herdCharacteristics.replacement_rate;
        this.time_to_slaughter = herdCharacteristics.time_to_slaughter;
    }

    /// <summary>
    /// Builds a new entity on each call and keeps nulls as null, so edits made to this model after
    /// the call do not reach the returned object.
    /// </summary>
    public HerdCharacteristics ToDbEntity()
    {
        return new HerdCharacteristics()
        {
            age_first_calving = this.age_first_calving,
            calving_interval = this.calving_interval,
            calving_rate = this.calving_rate,
            replacement_rate = this.replacement_rate,
            time_to_slaughter = this.time_to_slaughter
        };
    }

    public class HerdCharacteristicsValidator : AbstractValidator<HerdCharacteristicsFormModel>
    {
        /// <summary>
        /// Casts the model argument, so passing any other type throws InvalidCastException.
        /// IncludeProperties limits the run to the rules on propertyName, and a passing result
        /// gives an empty array rather than null.
        /// </summary>
        public Func<object, string, Task<IEnumerable<string>>> ValidateValue => async (model, propertyName) =>
        {
            var result = await ValidateAsync(ValidationContext<HerdCharacteristicsFormModel>.CreateWithOptions((HerdCharacteristicsFormModel)model, x => x.IncludeProperties(propertyName)));

            if (result.IsValid)
                return Array.Empty<string>();

            return result.Errors.Select(e => e.ErrorMessage);
        };

        public HerdCharacteristicsValidator()
        {
            // Each WithMessage attaches to the rule just before it. NotEmpty rejects a null value,
            // and LessThan is exclusive, so 99998.5 passes while 99999 fails.
            RuleFor(x => x.age_first_calving).NotEmpty().WithMessage("Age first calving must be greater than or equal to 0.").LessThan(99999d).WithMessage("Age first calving must be less than 99999.");
            RuleFor(x => x.calving_interval).NotEmpty().WithMessage("Calving interval must be greater than or equal to 0.").LessThan(99999d).WithMessage("Calving interval must be less than 99999.");
            RuleFor(x => x.calving_rate).NotEmpty().WithMessage("Calving rate must be greater than or equal to 0.").LessThan(99999d).WithMessage("Calving rate must be less than 99999.");
            RuleFor(x => x.replacement_rate).NotEmpty().WithMessage("Replacement must be greater than or equal to 0.").LessThan(99999d).WithMessage("Replacement  must be less than 99999.");
            RuleFor(x => x.time_to_slaughter).NotEmpty().WithMessage("Time to slaughter must be greater than or equal to 0.").LessThan(99999d).WithMessage("Time to slaughter must be less than 99999.");
        }
    }
}
