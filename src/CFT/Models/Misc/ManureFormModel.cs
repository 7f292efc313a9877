/*
 * Maps one manure allocation between the editable form and the persisted Manure entity, with
 * FluentValidation rules for a single entry and for a list. A form model is filled from an entity
 * through the copying constructor, edited, validated, then turned back into a fresh entity by
 * ToDbEntity. Each validator exposes ValidateValue, which checks only the rules for one named
 * property so a single field can show its own errors.
 */
using Zaldetor.Model.CFT.Misc;
using FluentValidation;

namespace Zaldetor.Web.UI.Commons.Client.CFT.Models.Misc;

public class ManureFormModel
{
    public string? herd_section { get; set; }
    public string? type { get; set; }
    /// <summary>
    /// A percentage share: the validator accepts values above 0 up to and including 100, and the
    /// default 0 is rejected as empty.
    /// </summary>
    public double allocation { get; set; }

    public ManureFormModel()
    {
    }

    public ManureFormModel(Manure manure)
    {
        herd_section = manure.herd_section;
        type = manure.type;
        allocation = manure.allocation;
    }

    public Manure ToDbEntity()
    {
        return new Manure
        {
            herd_section = herd_section,
            type = type,
            allocation = allocation
        };
    }

    public class ManureValidator : AbstractValidator<ManureFormModel>
    {
        public ManureValidator()
        {
            RuleFor(x => x.herd_section).NotEmpty().WithMessage("Animal category is required.");
            RuleFor(x => x.type).NotEmpty().WithMessage("Manure type is required.");
            // For a double, NotEmpty fails only on 0, so Must supplies the range; for example 100
            // passes, while 100.5 and -5 fail Must.
            RuleFor(x => x.allocation).NotEmpty().WithMessage("Manure percentage is required.")
                .Must(x => x > 0 && x <= 100).WithMessage(
                    "The manure percentage must be greated than 0 and less than or equal to 100.");
        }

        /// <summary>
        /// Casts the object to ManureFormModel, so any other type throws InvalidCastException. It
        /// runs only the rules whose property path matches propertyName and returns their messages,
        /// or an empty array when those rules pass.
        /// </summary>
        public Func<object, string, Task<IEnumerable<string>>> ValidateValue => async (model, propertyName) =>
        {
            var result = await ValidateAsync(ValidationContext<ManureFormModel>.CreateWithOptions((ManureFormModel)model, x => x.IncludeProperties(propertyName)));
            if (result.IsValid)
                return Array.Empty<string>();
            return result.Errors.Select(e => e.ErrorMessage);
        };
    }

    public class ManureListValidator : AbstractValidator<List<ManureFormModel>>
    {
        public ManureListValidator()
        {
            // Applies the single-entry rules to every element, so an empty list is valid.
            RuleForEach(x => x).SetValidator(new ManureValidator());
        }

        public Func<object, string, Task<IEnumerable<string>>> ValidateValue => async (model, propertyName) =>
        {
            var result = await ValidateAsync(ValidationContext<List<ManureFormModel>>.CreateWithOptions((List<ManureFormModel>)model,x => x.IncludeProperties(propertyName)));
            if (result.IsValid)
                return Array.Empty<string>();
            return result.Errors.Select(e => e.ErrorMessage);
        };
    }
}
