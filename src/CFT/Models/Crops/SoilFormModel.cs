/*
 * Holds a crop form's soil choices as integer option ids plus a custom organic matter figure, maps
 * them to and from the Soil entity, and validates the ids with FluentValidation. A new instance
 * starts with texture, organic matter and pH at 1 and drainage at 0, so only drainage fails
 * validation until it is chosen. CropValidator applies SoilValidator to a crop's soil.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Zaldetor.Model.CFT.Crops;
using FluentValidation;
using FluentValidation.Results;

namespace Zaldetor.Web.UI.Commons.Client.CFT.Models.Crops;

public class SoilFormModel
{
    /// <summary>
    /// Used only in validation messages. Neither constructor sets it, and ToDbEntity does not carry
    /// it.
    /// </summary>
    public string Field { get; set; }
    public int texture_id { get; set; } = 1;
    public int organic_matter_id { get; set; } = 1;
    /// <summary>
    /// Defaults to 0, which NotEmpty rejects, so the form must pick a drainage option.
    /// </summary>
    public int drainage_id { get; set; }
    public int ph_id { get; set; } = 1;
    /// <summary>
    /// This value and custom_measured_years_ago have no rules in SoilValidator.
    /// </summary>
    public double organic_matter_custom { get; set; } = 1;
    public double custom_measured_years_ago { get; set; } = 1;

    public class SoilValidator : AbstractValidator<SoilFormModel>
    {
        public SoilValidator()
        {
            // For an int, NotEmpty rejects only 0, while GreaterThan(0) also rejects negatives. So
            // texture_id = 0 reports the same message twice, and -2 reports it once.
            RuleFor(x => x.texture_id).NotEmpty().WithMessage(x => $"{x.Field} should be greated than 0").GreaterThan(0).WithMessage(x => $"{x.Field} should be greated than 0");
            RuleFor(x => x.organic_matter_id).NotEmpty().WithMessage(x => $"{x.Field} should be greated than 0").GreaterThan(0).WithMessage(x => $"{x.Field} should be greated than 0");
            RuleFor(x => x.drainage_id).NotEmpty().WithMessage("Soil drainage is required.");
            RuleFor(x => x.ph_id).NotEmpty().WithMessage(x => $"{x.Field} should be greated than 0").GreaterThan(0).WithMessage(x => $"{x.Field} should be greated than 0");
        }

        /// <summary>
        /// Casts the untyped model to SoilFormModel and runs only the rules whose path matches
        /// propertyName, returning their messages or an empty array.
        /// </summary>
        public Func<object, string, Task<IEnumerable<string>>> ValidateValue => async (model, propertyName) =>
        {
            ValidationResult result = await ValidateAsync(ValidationContext<SoilFormModel>
                .CreateWithOptions((SoilFormModel)model, x => x.IncludeProperties(propertyName)));
            return result.IsValid ? Array.Empty<string>() : result.Errors.Select(e => e.ErrorMessage);
        };
    }

    public SoilFormModel()
    {
    }

    /// <summary>
    /// Copies every soil field from the entity. soil must not be null.
    /// </summary>
    public SoilFormModel(Soil soil)
    {
        texture_id = soil.texture_id;
        organic_matter_id = soil.organic_matter_id;
        drainage_id = soil.drainage_id;
        ph_id = soil.ph_id;
        organic_matter_custom = soil.organic_matter_custom;
        custom_measured_years_ago = soil.custom_measured_years_ago;
    }

    public Soil ToDbEntity()
    {
        return new Soil
        {
            texture_id = texture_id,
            organic_matter_id = organic_matter_id,
            drainage_id = drainage_id,
            ph_id = ph_id,
            organic_matter_custom = organic_matter_custom,
            custom_measured_years_ago = custom_measured_years_ago,
        };
    }
}
