/*
 * Maps a co-product's name and its integer percentage between the CoProducts entity and a form. A
 * nested validator checks both fields, and its ValidateValue checks a single named property and
 * returns that property's messages.
 */
#nullable enable

using Zaldetor.Model.CFT.Misc;
using FluentValidation;


namespace Zaldetor.Web.UI.Commons.Client.CFT.Models.Misc;

public class CoProductsFormModel
{
    public string? name { get; set; }

    public int percentage_main_value { get; set; }

    public CoProductsFormModel()
    {
    }

    public CoProductsFormModel(CoProducts coProducts)
    {
        this.name = coProducts.name;
        this.percentage_main_value = coProducts.percentage_main_value;
    }

    
    public CoProducts ToDbEntity()
    {
        return new CoProducts
        {
            name = this.name,
            percentage_main_value = this.percentage_main_value
        };
    }


    public class CoProductsValidator : AbstractValidator<CoProductsFormModel>
    {
        public CoProductsValidator()
        {
            // NotEmpty rejects null, empty and whitespace-only names. The pattern allows only
            // ASCII letters and whitespace, so "Straw" passes, while "Straw-2" or a name with an
            // accented letter fails.
            this.RuleFor(x => x.name)
                .NotEmpty().WithMessage("Type of co-product is required.")
                .MaximumLength(50).WithMessage("Type of co-product must only contain a maximum of 50 characters.")
                .Matches("^[a-zA-Z\\s]+$").WithMessage("Type of co-product can contain only Latin characters and spaces.");
            // Whole numbers from 1 to 100 pass; 0 and 101 fail.
            this.RuleFor(x => x.percentage_main_value).Must(x => x > 0 && x <= 100).WithMessage("Co-product value relative to crop must be greater than 0 and less than or equal to 100.");
        }


        /// <summary>
        /// Returns an empty array when the chosen property passes, otherwise every message from the
        /// rules on that property.
        /// </summary>
        public Func<object, string, Task<IEnumerable<string>>> ValidateValue => async (model, propertyName) =>
        {
            var result = await ValidateAsync(ValidationContext<CoProductsFormModel>.CreateWithOptions((CoProductsFormModel)model, x => x.IncludeProperties(propertyName)));
            if (result.IsValid)
                return Array.Empty<string>();
            return result.Errors.Select(e => e.ErrorMessage);
        };
    }
}
