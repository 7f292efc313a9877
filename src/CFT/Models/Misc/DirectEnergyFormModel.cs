/*
 * Maps a direct-energy entry (category, source, usage quantity, label and notes) between the
 * DirectEnergy entity and a form, and validates it. The category rule runs only when
 * RequiresCategoryValidation is true. That flag is set through the constructor and is never sent
 * to the entity. DirectEnergyListValidator applies the single-entry validator to each list
 * element, and both validators expose ValidateValue for checking one named property at a time.
 */
#nullable enable

using Zaldetor.Model.CFT.Misc;
using FluentValidation;


namespace Zaldetor.Web.UI.Commons.Client.CFT.Models.Misc;

public class DirectEnergyFormModel
{
    public int category { get; set; }
    
    public string? source { get; set; }

    public CommonFormModel usage { get; set; } = new();
    
    public string? label { get; set; }

    public string? notes { get; set; }

    public bool isDairy { get; set; }

    /// <summary>
    /// Defaults to true; the When block in the validator reads it to decide whether category must
    /// be non-zero.
    /// </summary>
    public bool RequiresCategoryValidation { get; set; } = true;

    public DirectEnergyFormModel()
    {
    }

    /// <summary>
    /// Passing false turns off the category rule for this instance only; the other rules still
    /// apply.
    /// </summary>
    public DirectEnergyFormModel(DirectEnergy directEnergy, bool requiresCategoryValidation = true)
    {
        category = directEnergy.category;
        label = directEnergy.label;
        this.RequiresCategoryValidation = requiresCategoryValidation;
        source = directEnergy.source;
        notes = directEnergy.notes;
        usage = new CommonFormModel(directEnergy.usage);
}
    
    public DirectEnergy ToDbEntity()
    {
        return new DirectEnergy
        {
            category = category,
            source = source,
            label = label,
            notes = notes,
            usage = usage.ToDbEntity()
        };
    }

    
    public class DirectEnergyValidator : AbstractValidator<DirectEnergyFormModel>
    {
        public DirectEnergyValidator()
        {
            RuleFor(x => x.source).NotEmpty().WithMessage("Direct energy source is required.");
            RuleFor(x => x.usage.Value).NotEmpty().WithMessage("Direct energy used volume is required.").GreaterThan(0).WithMessage("Direct energy used must be greater than 0.");
            RuleFor(x => x.usage.Unit).NotEmpty().WithMessage("Direct energy used unit is required.");
            // When wraps only the category rule, so with the flag false a category of 0 produces
            // no error.
            When(x => x.RequiresCategoryValidation, ()=> {
                RuleFor(x => x.category).NotEmpty().WithMessage("Direct energy category is required.");
            });
            // "NA" is the shortest accepted note at exactly 2 characters. The pattern admits ASCII
            // letters and digits plus any Unicode number, punctuation, symbol or whitespace, so a
            // note containing an accented letter such as é fails.
            this.RuleFor(x => x.notes)
                .NotEmpty().WithMessage("Notes are required to describe the use of direct energy. If no notes to provide, enter “NA’.")
                .Length(2,200).WithMessage("Notes must contain at least 2 characters, and a maximum of 200 characters.")
                .Matches("^[a-zA-Z0-9\\p{N}\\p{P}\\p{S}\\s]+$").WithMessage("Notes can contain only Latin characters, digits, special characters and spaces.");
        }


        public Func<object, string, Task<IEnumerable<string>>> ValidateValue => async (model, propertyName) =>
        {
            var result = await ValidateAsync(ValidationContext<DirectEnergyFormModel>.CreateWithOptions((DirectEnergyFormModel)model, x => x.IncludeProperties(propertyName)));
            if (result.IsValid)
                return Array.Empty<string>();
            return result.Errors.Select(e => e.ErrorMessage);
        };
    }


    public class DirectEnergyListValidator : AbstractValidator<List<DirectEnergyFormModel>>
    {
        public DirectEnergyListValidator()
        {
            // Each element is checked by a new DirectEnergyValidator, which reads that element's
            // own RequiresCategoryValidation flag. Entries in one list can therefore differ in
            // whether category is required.
            RuleForEach(x => x).SetValidator(new DirectEnergyValidator());

        }


        public Func<object, string, Task<IEnumerable<string>>> ValidateValue => async (model, propertyName) =>
        {
            var result = await ValidateAsync(ValidationContext<List<DirectEnergyFormModel>>.CreateWithOptions((List<DirectEnergyFormModel>)model, x => x.IncludeProperties(propertyName)));
            if (result.IsValid)
                return Array.Empty<string>();
            return result.Errors.Select(e => e.ErrorMessage);
        };
    }
}
