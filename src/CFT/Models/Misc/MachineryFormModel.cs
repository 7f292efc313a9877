/*
 * Maps a machinery entry between its stored Machinery entity and a form, and validates it with
 * FluentValidation. MachineryValidator checks one entry, and MachineryListValidator applies those
 * rules to each list element. Both offer ValidateValue, which checks a single named property.
 */
using Zaldetor.Model.CFT.Misc;
using FluentValidation;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Zaldetor.Web.UI.Commons.Client.CFT.Models.Misc
{
    public class MachineryFormModel
    {
        public string category { set; get; }
        public double operations { set; get; }
        public string machinery { set; get; }
        public string notes { set; get; }
        public string fuel_type { set; get; }
        /// <summary>
        /// number_of_bales is copied both ways but has no validation rule.
        /// </summary>
        public int number_of_bales { set; get; }

        public MachineryFormModel()
        {
        }

        public MachineryFormModel(Machinery machinry)
        {
            category = machinry.category;
            operations = machinry.operations;
            machinery = machinry.machinery;
            fuel_type = machinry.fuel_type;
            notes = machinry.notes;
            number_of_bales = machinry.number_of_bales;
        }

        public Machinery ToDbEntity()
        {
            return new Machinery
            {
                category = category,
                operations = operations,
                machinery = machinery,
                fuel_type = fuel_type,
                notes = notes,
                number_of_bales = number_of_bales,
            };
        }

        public class MachineryValidator : AbstractValidator<MachineryFormModel>
        {
            public MachineryValidator()
            {
                RuleFor(x => x.category).NotEmpty().WithMessage("Machine category is required.");
                // This rule is only NotNull, so an empty string passes for machinery, while
                // category and fuel_type must not be empty.
                RuleFor(x => x.machinery).NotNull().WithMessage("Machine is required.");
                RuleFor(x => x.fuel_type).NotEmpty().WithMessage("Fuel use is required.");
                // operations is a double: NotEmpty rejects 0 and GreaterThan(0) rejects negatives,
                // so 0.5 passes.
                RuleFor(x => x.operations).NotEmpty().WithMessage("Number of operations for machine is required.").GreaterThan(0).WithMessage("Number of operations for machine must be greater than 0.");
                // Notes must be 2 to 200 characters, and each one must be an ASCII letter, a
                // Unicode number, punctuation, a symbol or whitespace. "NA" passes, but an
                // accented letter such as é fails the pattern.
                RuleFor(x => x.notes).NotEmpty().WithMessage("Notes are required to describe the use of direct energy. If no notes to provide, enter “NA’.").Matches(@"^[a-zA-Z0-9\p{N}\p{P}\p{S}\s]+$").WithMessage("Notes can contain only Latin characters, digits, special characters and spaces.").Length(2, 200).WithMessage("Notes must contain at least 2 characters, and a maximum of 200 characters.");
            }

            /// <summary>
            /// Validates only the named property and returns an empty array when that passes. model
            /// must be a MachineryFormModel, or the cast throws.
            /// </summary>
            public Func<object, string, Task<IEnumerable<string>>> ValidateValue => async (model, propertyName) =>
            {
                var result = await ValidateAsync(ValidationContext<MachineryFormModel>.CreateWithOptions((MachineryFormModel)model, x => x.IncludeProperties(propertyName)));
                if (result.IsValid)
                    return Array.Empty<string>();
                return result.Errors.Select(e => e.ErrorMessage);
            };
        }

        public class MachineryListValidator : AbstractValidator<List<MachineryFormModel>>
        {
            public MachineryListValidator()
            {
                // An empty list has no elements to check, so it passes.
                RuleForEach(x => x).SetValidator(new MachineryValidator());
            }

            public Func<object, string, Task<IEnumerable<string>>> ValidateValue => async (model, propertyName) =>
            {
                var result = await ValidateAsync(ValidationContext<List<MachineryFormModel>>.CreateWithOptions((List<MachineryFormModel>)model, x => x.IncludeProperties(propertyName)));
                if (result.IsValid)
                    return Array.Empty<string>();
                return result.Errors.Select(e => e.ErrorMessage);
            };
        }
    }
}
