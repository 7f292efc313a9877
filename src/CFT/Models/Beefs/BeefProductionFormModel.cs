/*
 * Maps a beef production record between the stored BeefProduction entity and an editable form
 * model, and validates the form. The copy constructor loads each field from the entity and wraps
 * product_dry in a new CommonFormModel. ToDbEntity builds a fresh entity from the current values,
 * so form edits reach an entity only through that call. The nested validator holds the field
 * rules, and its ValidateValue delegate runs them for one property at a time.
 */
using Zaldetor.Model.CFT.Beefs;
using Zaldetor.Web.UI.Commons.Client.CFT.Models.Misc;
using FluentValidation;

namespace Zaldetor.Web.UI.Commons.Client.CFT.Models.Beefs
{
    public class BeefProductionFormModel
    {
        public int production_system { get; set; }

        public int reporting_year { get; set; }

        public string? date_start_time { get; set; }

        public int date_start_month { get; set; }

        public string? date_end_time { get; set; }

        public int date_end_month { get; set; }

        public int date_end_year { get; set; }

        public string? name { get; set; }

        public bool is_organic { get; set; }

        /// <summary>
        /// Initialized so that a form made with the parameterless constructor still has a non-null
        /// nested model for binding and for ToDbEntity.
        /// </summary>
        public CommonFormModel product_dry { get; set; } = new CommonFormModel();

        public BeefProductionFormModel()
        {
        }

        public BeefProductionFormModel(BeefProduction beefProduction)
        {
            production_system = beefProduction.production_system;
            reporting_year = beefProduction.reporting_year;
            date_start_time = beefProduction.date_start_time;
            date_start_month = beefProduction.date_start_month;
            date_end_time = beefProduction.date_end_time;
            date_end_month = beefProduction.date_end_month;
            date_end_year = beefProduction.date_end_year;
            name = beefProduction.name;
            is_organic = beefProduction.is_organic;
            product_dry = new CommonFormModel(beefProduction.product_dry);
        }

        /// <summary>
        /// Returns a new entity on every call; product_dry is converted through
        /// CommonFormModel.ToDbEntity, the counterpart of the conversion in the copy constructor.
        /// </summary>
        public BeefProduction ToDbEntity()
        {
            return new BeefProduction
            {
                production_system = production_system,
                reporting_year = reporting_year,
                date_start_time = date_start_time,
                date_start_month = date_start_month,
                date_end_time = date_end_time,
                date_end_month = date_end_month,
                date_end_year = date_end_year,
                name = name,
                is_organic = is_organic,
                product_dry = product_dry.ToDbEntity()
            };
        }

        public class BeefProductionValidator : AbstractValidator<BeefProductionFormModel>
        {
            public BeefProductionValidator()
            {
                // On an int, NotEmpty fails only for 0, the default value, so 0 counts as no
                // production system chosen; the month and year rules below work the same way.
                RuleFor(x => x.production_system).NotEmpty().WithMessage("Production system is required.");
                RuleFor(x => x.is_organic).Must(x => x ? x : true).WithMessage("Required to choose between organic or conventional choose.");
                // On strings, NotEmpty rejects null, empty and whitespace-only text.
                RuleFor(x => x.date_start_time).NotEmpty().WithMessage("Start of reference period start time is required.");
                RuleFor(x => x.date_end_time).NotEmpty().WithMessage("Start of reference period end time is required.");
                RuleFor(x => x.date_start_month).NotEmpty().WithMessage("Start month is required.");
                RuleFor(x => x.date_end_month).NotEmpty().WithMessage("End month is required.");
                RuleFor(x => x.reporting_year).NotEmpty().WithMessage("Start year is required.");
                RuleFor(x => x.date_end_year).NotEmpty().WithMessage("End year is required.");
            }

            /// <summary>
            /// Runs only the rules for the named property and returns their messages, or an empty
            /// array when they pass; for example, "reporting_year" checks just the year rule. The
            /// model must be a BeefProductionFormModel, or the cast throws.
            /// </summary>
            public Func<object, string, Task<IEnumerable<string>>> ValidateValue => async (model, propertyName) =>
            {
                var result = await ValidateAsync(ValidationContext<BeefProductionFormModel>.CreateWithOptions((BeefProductionFormModel)model, x => x.IncludeProperties(propertyName)));
                if (result.IsValid)
                    return Array.Empty<string>();
                return result.Errors.Select(e => e.ErrorMessage);
            };
        }
    }
}
