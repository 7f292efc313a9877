/*
 * Holds a numeric value and its unit for form binding and converts to and from the Common entity;
 * Field is a label used only inside the validator's messages.
 */
using Zaldetor.Model.CFT.Misc;
using FluentValidation;


namespace Zaldetor.Web.UI.Commons.Client.CFT.Models.Misc;

public class CommonFormModel
{
    /// <summary>
    /// Not read from or written to Common, so it must be set on the form model for the messages to
    /// name the quantity.
    /// </summary>
    public String? Field { get; set; }

    public double Value { get; set; }

    /// <summary>
    /// Starts empty so the unit rule fails until a unit is chosen.
    /// </summary>
    public String Unit { get; set; } = "";


    public CommonFormModel()
    {
    }

    public CommonFormModel(Common common)
    {
        this.Value = common.Value;
        this.Unit = common.Unit;
    }
    
    public Common ToDbEntity()
    {
        return new Common
        {
            Value = Value,
            Unit = Unit
        };
    }
    

    public class CommonFormValidator : AbstractValidator<CommonFormModel>
    {
        public CommonFormValidator()
        {
            this.RuleFor(x => x.Value).NotEmpty().WithMessage(x => $"{x.Field} value should be greated than 0.").GreaterThan(0).WithMessage(x => $"{x.Field} value should be greated than 0.");
            // The message is built from the instance: with Field "Fuel" it reads "A valid Fuel
            // unit should be selected."
            this.RuleFor(x => x.Unit).NotEmpty().WithMessage(x => $"A valid {x.Field} unit should be selected.");
        }
        
        public Func<object, string, Task<IEnumerable<string>>> ValidateValue => async (model, propertyName) =>
        {
            var result = await ValidateAsync(ValidationContext<CommonFormModel>.CreateWithOptions((CommonFormModel)model, x => x.IncludeProperties(propertyName)));
            if (result.IsValid)
                return Array.Empty<string>();
            return result.Errors.Select(e => e.ErrorMessage);
        };
    }
}
