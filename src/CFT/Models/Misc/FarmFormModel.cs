/*
 * Binds farm details (location strings, climate, soil characteristics, an average temperature
 * quantity and optional coordinates) to and from the Farm entity, and validates the fields
 * required on the form. Only climate, soil characteristics and the temperature's value and unit
 * have rules. The location strings and coordinates pass through unchecked.
 */
using Zaldetor.Model.CFT.Misc;
using FluentValidation;


namespace Zaldetor.Web.UI.Commons.Client.CFT.Models.Misc;

public class FarmFormModel
{
    public String slug { get; set; } = "";

    public String country { get; set; } = "";

    public String territory { get; set; } = "";
        
    public String climate { get; set; } = "";
    
    /// <summary>
    /// Starts as a new instance so the nested Value and Unit rules never dereference null on a
    /// blank form.
    /// </summary>
    public CommonFormModel average_temperature { get; set; } = new();

    public String farm_identifier { get; set; } = "";

    public String soil_characteristics { get; set; } = "";
    /// <summary>
    /// Nullable, so a farm without coordinates maps to the entity as null rather than 0.
    /// </summary>
    public double? latitude { get; set; }
        
    public double? longitude { get; set; }

    public FarmFormModel()
    {
    }

    public FarmFormModel(Farm farm)
    {
        this.slug = farm.slug;
        this.country = farm.country;
        this.territory = farm.territory;
        this.climate = farm.climate;
        this.farm_identifier = farm.farm_identifier;
        this.soil_characteristics = farm.soil_characteristics;
        this.latitude = farm.latitude;
        this.longitude = farm.longitude;
        this.average_temperature = new CommonFormModel(farm.average_temperature);
    }

    /// <summary>
    /// The temperature is converted through CommonFormModel.ToDbEntity, which carries only Value
    /// and Unit.
    /// </summary>
    public Farm ToDbEntity()
    {
        return new Farm
        {
            slug = this.slug,
            country = this.country,
            territory = this.territory,
            climate = this.climate,
            farm_identifier = this.farm_identifier,
            soil_characteristics = this.soil_characteristics,
            latitude = this.latitude,
            longitude = this.longitude,
            average_temperature = this.average_temperature.ToDbEntity()
        };
    }


    public class FarmFormValidator : AbstractValidator<FarmFormModel>
    {
        public FarmFormValidator()
        {
            this.RuleFor(x => x.climate).NotEmpty().WithMessage("Climate zone is required.").NotEmpty().WithMessage("Soil moisture average is required.");
            this.RuleFor(x => x.soil_characteristics).NotEmpty().WithMessage("Soil characteristics are required.");
            this.RuleFor(x => x.average_temperature.Value).NotEmpty().WithMessage("Average temperature is required.");
            this.RuleFor(x => x.average_temperature.Unit).NotEmpty().WithMessage("Average temperature unit is required.");
        }


        /// <summary>
        /// For the temperature rules, the property name to pass is the nested path, such as
        /// average_temperature.Unit.
        /// </summary>
        public Func<object, string, Task<IEnumerable<string>>> ValidateValue => async (model, propertyName) =>
        {
            var result = await ValidateAsync(ValidationContext<FarmFormModel>.CreateWithOptions((FarmFormModel)model, x => x.IncludeProperties(propertyName)));
            if (result.IsValid)
                return Array.Empty<string>();
            return result.Errors.Select(e => e.ErrorMessage);
        };
    }
}
