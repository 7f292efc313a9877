/*
 * Extends the common value-and-unit amount with a residue management choice and converts it to and
 * from the Residue entity. It also offers a small FluentValidation validator for management and
 * unit, whose ValidateValue runs only the rules for one named property.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using FluentValidation;
using FluentValidation.Results;
using Zaldetor.Model.CFT.Crops;
using Zaldetor.Web.UI.Commons.Client.CFT.Models.Misc;

namespace Zaldetor.Web.UI.Commons.Client.CFT.Models.Crops;

public class ResidueFormModel : CommonFormModel
{
    public string management { get; set; }

    public ResidueFormModel()
    {
    }

    /// <summary>
    /// Copies management, value and unit from the entity but leaves Field unset. residue must not
    /// be null.
    /// </summary>
    public ResidueFormModel(Residue residue)
    {
        management = residue.management;
        Value = residue.Value;
        Unit = residue.Unit;
    }

    /// <summary>
    /// Field is not carried into the entity, only management, value and unit. CropFormModel types
    /// its residue as ResidueFormModel, so its call resolves to this method.
    /// </summary>
    public Residue ToDbEntity()
    {
        return new Residue
        {
            management = management,
            Value = Value,
            Unit = Unit,
        };
    }

    public class ResidueFormValidator : AbstractValidator<ResidueFormModel>
    {
        public ResidueFormValidator()
        {
            // NotEmpty fails on null, empty or whitespace-only text.
            RuleFor(x => x.management).NotEmpty().WithMessage(x => "A valid residue management should be selected.");
            RuleFor(x => x.Unit).NotEmpty().WithMessage(x => "A valid residue unit should be selected.");
        }

        /// <summary>
        /// Casts the untyped model to ResidueFormModel and returns the messages of the rules
        /// matching propertyName, or an empty array.
        /// </summary>
        public Func<object, string, Task<IEnumerable<string>>> ValidateValue => async (model, propertyName) =>
        {
            ValidationResult result = await ValidateAsync(ValidationContext<ResidueFormModel>
                .CreateWithOptions((ResidueFormModel)model, x => x.IncludeProperties(propertyName)));
            return result.IsValid ? Array.Empty<string>() : result.Errors.Select(e => e.ErrorMessage);
        };
    }
}
