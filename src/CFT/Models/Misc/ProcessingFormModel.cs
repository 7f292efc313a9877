/*
 * Maps one processing step between the editable form and the Processing entity, and validates
 * single steps and lists with FluentValidation. The copying constructor fills the form from an
 * entity, and ToDbEntity creates a new entity with the same four values. ValidateValue checks one
 * named property so that a single field can report its own messages.
 */
using Zaldetor.Model.CFT.Misc;
using FluentValidation;

namespace Zaldetor.Web.UI.Commons.Client.CFT.Models.Misc;

public class ProcessingFormModel
{
    public string? _type { get; set; }
    /// <summary>
    /// A whole-number percentage share of the processing, from 1 to 100.
    /// </summary>
    public int allocation { get; set; }
    public string? power_source { get; set; }
    public string? notes { get; set; }

    public ProcessingFormModel()
    {
    }

    public ProcessingFormModel(Processing processing)
    {
        _type = processing._type;
        allocation = processing.allocation;
        power_source = processing.power_source;
        notes = processing.notes;
    }

    public Processing ToDbEntity()
    {
        return new Processing
        {
            _type = _type,
            allocation = allocation,
            power_source = power_source,
            notes = notes
        };
    }

    public class ProcessingValidator : AbstractValidator<ProcessingFormModel>
    {
        public ProcessingValidator()
        {
            // An int allocation of 0 fails NotEmpty, because 0 is the default; 150 or -3 fails
            // Must, and 1 through 100 pass.
            RuleFor(x => x.allocation).NotEmpty().WithMessage("Processing allocation is required.")
                .Must(x => x > 0 && x <= 100)
                .WithMessage("Processing allocation must be greater than 0 and less than or equal to 100.");
            RuleFor(x => x._type).NotEmpty().WithMessage("Processing type is required.");
            RuleFor(x => x.power_source).NotEmpty().WithMessage("Processing energy source is required.");
            // Uses the same note rules as the pesticide form. Blank fails NotEmpty, only Latin
            // letters plus digits, punctuation, symbols and whitespace match, and the length must
            // be 2 to 200, so "NA" is the shortest valid note.
            RuleFor(x => x.notes).NotEmpty()
                .WithMessage("Notes are required to describe the processing. If no notes to provide, enter “NA’.")
                .Matches(@"^[a-zA-Z0-9\p{N}\p{P}\p{S}\s]+$")
                .WithMessage("Notes can contain only Latin characters, digits, special characters and spaces.")
                .Length(2, 200).WithMessage("Notes must contain at least 2 characters, and a maximum of 200 characters.");
        }

        /// <summary>
        /// Casts the object to ProcessingFormModel, so another type throws. It validates only the
        /// rules matching propertyName and returns their messages, or an empty array.
        /// </summary>
        public Func<object, string, Task<IEnumerable<string>>> ValidateValue => async (model, propertyName) =>
        {
            var result = await ValidateAsync(ValidationContext<ProcessingFormModel>.CreateWithOptions((ProcessingFormModel)model, x => x.IncludeProperties(propertyName)));
            if (result.IsValid)
                return Array.Empty<string>();
            return result.Errors.Select(e => e.ErrorMessage);
        };
    }

    public class ProcessingListValidator : AbstractValidator<List<ProcessingFormModel>>
    {
        public ProcessingListValidator()
        {
            // Validates each element with a new ProcessingValidator, so an empty list is valid.
            RuleForEach(x => x).SetValidator(new ProcessingValidator());
        }

        public Func<object, string, Task<IEnumerable<string>>> ValidateValue => async (model, propertyName) =>
        {
            var result = await ValidateAsync(ValidationContext<List<ProcessingFormModel>>.CreateWithOptions((List<ProcessingFormModel>)model, x => x.IncludeProperties(propertyName)));
            if (result.IsValid)
                return Array.Empty<string>();
            return result.Errors.Select(e => e.ErrorMessage);
        };
    }
}
