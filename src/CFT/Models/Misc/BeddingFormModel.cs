/*
 * Backs a bedding entry in a form: it copies a Bedding entity into editable fields and converts
 * back with ToDbEntity, and it nests two validators. BeddingValidator checks the type and the
 * nested quantity's value and unit. BeddingListValidator runs that same validator over every
 * element of a list. Both expose ValidateValue, which validates one named property at a time and
 * returns that property's error messages.
 */
#nullable enable

using Zaldetor.Model.CFT.Misc;
using FluentValidation;


namespace Zaldetor.Web.UI.Commons.Client.CFT.Models.Misc;

public class BeddingFormModel
{

    /// <summary>
    /// Starts as a new instance so the nested quantity.Value and quantity.Unit rules never
    /// dereference null on a blank form.
    /// </summary>
    public CommonFormModel quantity { get; set; } = new();

    
    public int type { get; set; }

    
    public BeddingFormModel()
    {
    }

    public BeddingFormModel(Bedding bedding)
    {
        this.type = bedding.type;
        this.quantity = new CommonFormModel(bedding.quantity);
    }

    
    
    public Bedding ToDbEntity()
    {
        return new Bedding
        {
            type = this.type,
            quantity = this.quantity.ToDbEntity()
        };
    }



    public class BeddingValidator : AbstractValidator<BeddingFormModel>
    {
        public BeddingValidator()
        {
            // NotEmpty on an int rejects the default 0, so a type of 0 counts as not chosen.
            this.RuleFor(x => x.type).NotEmpty().WithMessage("Bedding type is required.");
            // Example: 0 fails, 999998.5 passes, and 999999 fails the upper bound.
            this.RuleFor(x => x.quantity.Value).NotEmpty().WithMessage("Bedding quantity is required.")
                .GreaterThan(0).WithMessage("Beddinq quantity must be greater than 0.")
                .LessThan(999999).WithMessage("Beddinq quantity must be less than 999999.");
            this.RuleFor(x => x.quantity.Unit).NotEmpty().WithMessage("Bedding quantity unit is required.");
        }


        /// <summary>
        /// The property name must match the rule's path, for example quantity.Value for the nested
        /// rules; an empty result means that property passed.
        /// </summary>
        public Func<object, string, Task<IEnumerable<string>>> ValidateValue => async (model, propertyName) =>
        {
            var result = await ValidateAsync(ValidationContext<BeddingFormModel>.CreateWithOptions((BeddingFormModel)model, x => x.IncludeProperties(propertyName)));
            if (result.IsValid)
                return Array.Empty<string>();
            return result.Errors.Select(e => e.ErrorMessage);
        };
    }


    public class BeddingListValidator : AbstractValidator<List<BeddingFormModel>>
    {
        public BeddingListValidator()
        {
            RuleForEach(x => x).SetValidator(new BeddingValidator());
        }


        public Func<object, string, Task<IEnumerable<string>>> ValidateValue => async (model, propertyName) =>
        {
            var result = await ValidateAsync(ValidationContext<List<BeddingFormModel>>.CreateWithOptions((List<BeddingFormModel>)model, x => x.IncludeProperties(propertyName)));
            if (result.IsValid)
                return Array.Empty<string>();
            return result.Errors.Select(e => e.ErrorMessage);
        };
    }
}
