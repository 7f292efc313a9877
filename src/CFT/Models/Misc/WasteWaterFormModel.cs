/*
 * Moves waste water treatment data between the WasteWater entity and a form, with production
 * volume and oxygen demand held as CommonFormModel value-and-unit pairs. WasteWaterValidator
 * checks the whole form, and its ValidateValue delegate returns the messages for one named
 * property.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Zaldetor.Model.CFT.Misc;
using FluentValidation;
using FluentValidation.Results;

namespace Zaldetor.Web.UI.Commons.Client.CFT.Models.Misc
{
    public class WasteWaterFormModel
    {
        public CommonFormModel waste_water_production { get; set; } = new CommonFormModel();
        public CommonFormModel oxygen_demand { get; set; } = new CommonFormModel();
        public int oxygen_demand_type { get; set; }
        public int water_treatment_type { get; set; }
        /// <summary>
        /// Not set by the entity constructor and not written by ToDbEntity, so its value stays
        /// within the form.
        /// </summary>
        public bool isWasteWaterEmissions { get; set; }
        public string notes { get; set; }

        public WasteWaterFormModel()
        { }

        public WasteWaterFormModel(WasteWater wasteWater)
        {
            notes = wasteWater.notes;
            oxygen_demand_type = wasteWater.oxygen_demand_type;
            water_treatment_type = wasteWater.water_treatment_type;
            waste_water_production = new CommonFormModel(wasteWater.waste_water_production);
            oxygen_demand = new CommonFormModel(wasteWater.oxygen_demand);
        }

        /// <summary>
        /// Creates a new WasteWater on each call, and the two measurements go back through
        /// CommonFormModel.ToDbEntity.
        /// </summary>
        public WasteWater ToDbEntity() =>
            new WasteWater
            {
                notes = notes,
                oxygen_demand_type = oxygen_demand_type,
                water_treatment_type = water_treatment_type,
                waste_water_production = waste_water_production.ToDbEntity(),
                oxygen_demand = oxygen_demand.ToDbEntity()
            };

        public class WasteWaterValidator : AbstractValidator<WasteWaterFormModel>
        {
            public WasteWaterValidator()
            {
                // Both type fields are ints, so NotEmpty treats 0 as not chosen: a type of 0
                // fails, while 1 or any other nonzero value passes.
                RuleFor(x => x.oxygen_demand_type)
                    .NotEmpty().WithMessage("Oxygen demand type is required.");

                RuleFor(x => x.water_treatment_type)
                    .NotEmpty().WithMessage("Treatment process is required.");

                // Volume must be set and strictly above 0, with no upper bound; oxygen demand
                // below is checked the same way.
                RuleFor(x => x.waste_water_production.Value)
                    .NotEmpty().WithMessage("Waste water volume is required.")
                    .GreaterThan(0).WithMessage("Waste water volume must be greater than 0.");

                RuleFor(x => x.waste_water_production.Unit)
                    .NotEmpty().WithMessage("Waste water volume unit is required.");

                RuleFor(x => x.oxygen_demand.Value)
                    .NotEmpty().WithMessage("Oxygen demand is required.")
                    .GreaterThan(0).WithMessage("Oxygen demand must be greater than 0.");

                RuleFor(x => x.oxygen_demand.Unit)
                    .NotEmpty().WithMessage("Oxygen demand unit is required.");

                // Notes need 2 to 200 characters drawn from ASCII letters, Unicode digits,
                // punctuation, symbols and whitespace, and NA is the shortest accepted entry.
                RuleFor(x => x.notes)
                    .NotEmpty().WithMessage("Notes are required to describe the treatment of the waste water. If no notes to provide, enter \"NA\".")
                    .Matches(@"^[a-zA-Z0-9\p{N}\p{P}\p{S}\s]+$").WithMessage("Notes can contain only Latin characters, digits, special characters and spaces.")
                    .Length(2, 200).WithMessage("Notes must contain at least 2 characters, and a maximum of 200 characters.");
            }

            public Func<object, string, Task<IEnumerable<string>>> ValidateValue => async (model, propertyName) =>
            {
                // Only the named property is validated. The model is cast to WasteWaterFormModel,
                // so another type throws InvalidCastException, and a valid property yields an
                // empty array.
                ValidationResult result = await ValidateAsync(ValidationContext<WasteWaterFormModel>.CreateWithOptions((WasteWaterFormModel)model, x => x.IncludeProperties(propertyName)));
                if (result.IsValid)
                    return Array.Empty<string>();
                return result.Errors.Select(e => e.ErrorMessage);
            };
        }
    }
}
