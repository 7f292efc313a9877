/*
 * Maps one pesticide entry, including a nested application rate, between the editable form and the
 * Pesticide entity, and validates single entries and lists with FluentValidation. The copying
 * constructor fills the form from an entity, and ToDbEntity builds a new entity that holds a
 * converted application rate. ValidateValue lets the form check one property at a time, so each
 * field shows only its own messages.
 */
using Zaldetor.Model.CFT.Misc;
using FluentValidation;

namespace Zaldetor.Web.UI.Commons.Client.CFT.Models.Misc;

public class PesticideFormModel
{
    public int type_id { get; set; }
    public int category_id { get; set; }
    public int percentage_rate { get; set; }
    /// <summary>
    /// Starts non-null so that the rules reading application_rate.Value and application_rate.Unit
    /// can evaluate on a default-constructed model instead of throwing a NullReferenceException.
    /// </summary>
    public CommonFormModel application_rate { get; set; } = new();
    public string? notes { get; set; }

    public PesticideFormModel()
    {
    }

    public PesticideFormModel(Pesticide pesticide)
    {
        type_id = pesticide.type_id;
        notes = pesticide.Notes;
        category_id = pesticide.category_id;
        percentage_rate = pesticide.percentage_rate;
        // Wraps the entity's rate in a new CommonFormModel, and ToDbEntity converts it back with
        // CommonFormModel.ToDbEntity.
        application_rate = new CommonFormModel(pesticide.application_rate);
    }

    public Pesticide ToDbEntity()
    {
        return new Pesticide
        {
            type_id = type_id,
            Notes = notes,
            category_id = category_id,
            percentage_rate = percentage_rate,
            application_rate = application_rate.ToDbEntity()
        };
    }

    public class PesticideValidator : AbstractValidator<PesticideFormModel>
    {
        public PesticideValidator()
        {
            // For an int, NotEmpty rejects only 0, so a negative type_id passes, unlike
            // category_id below, which must be strictly positive.
            RuleFor(x => x.type_id).NotEmpty().WithMessage("Pesticide type is required.");
            RuleFor(x => x.category_id).GreaterThan(0).WithMessage("Pesticide category is required.");
            RuleFor(x => x.application_rate.Value).NotEmpty().WithMessage("Pesticide application rate is required.")
                .GreaterThan(0).WithMessage("Pesticide application rate must be greater than 0.");
            RuleFor(x => x.application_rate.Unit).NotEmpty().WithMessage("Pesticide application rate unit is required.");
            // The active ingredient is a whole-number percentage: 0 fails NotEmpty, 101 fails
            // Must, and 1 through 100 pass.
            RuleFor(x => x.percentage_rate).NotEmpty().WithMessage("Pesticide active ingredient is required.")
                .Must(x => x>0 && x <= 100).WithMessage("Pesticide active ingredient must be greater than 0 and less than or equal to 100.");
            // Null or blank fails NotEmpty, and FluentValidation's Matches and Length pass null
            // through. "NA" passes with two Latin letters. "é" fails the pattern because only a–z
            // letters are allowed, although digits of any script match \p{N}. A 201-character note
            // fails Length.
            RuleFor(x => x.notes).NotEmpty().WithMessage("Notes are required to describe the use of this pesticide. If no notes to provide, enter “NA”.")
                .Matches(@"^[a-zA-Z0-9\p{N}\p{P}\p{S}\s]+$").WithMessage("Notes can contain only Latin characters, digits, special characters and spaces.")
                .Length(2, 200).WithMessage("Notes must contain at least 2 characters, and a maximum of 200 characters.");
        }

        /// <summary>
        /// Casts the object to PesticideFormModel and validates only the rules for propertyName. It
        /// returns their error messages, or an empty array when those rules pass.
        /// </summary>
        public Func<object, string, Task<IEnumerable<string>>> ValidateValue => async (model, propertyName) =>
        {
            var result = await ValidateAsync(ValidationContext<PesticideFormModel>.CreateWithOptions((PesticideFormModel)model, x => x.IncludeProperties(propertyName)));
            if (result.IsValid)
                return Array.Empty<string>();
            return result.Errors.Select(e => e.ErrorMessage);
        };
    }

    public class PesticideListValidator : AbstractValidator<List<PesticideFormModel>>
    {
        public PesticideListValidator()
        {
            // Runs the single-entry rules on each element, so an empty list produces no errors.
            RuleForEach(x => x).SetValidator(new PesticideValidator());
        }

        public Func<object, string, Task<IEnumerable<string>>> ValidateValue => async (model, propertyName) =>
        {
            var result = await ValidateAsync(ValidationContext<List<PesticideFormModel>>.CreateWithOptions((List<PesticideFormModel>)model, x => x.IncludeProperties(propertyName)));
            if (result.IsValid)
                return Array.Empty<string>();
            return result.Errors.Select(e => e.ErrorMessage);
        };
    }
}
