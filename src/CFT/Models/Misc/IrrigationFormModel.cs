/*
 * Maps an irrigation record between its stored Irrigation entity and an editable form, and
 * validates the form with FluentValidation. The entity constructor copies each scalar field and
 * wraps the three measurements in CommonFormModel, and ToDbEntity builds an Irrigation back from
 * them, so both must list the same fields. Three nested validators share the same rules:
 * IrrigationValidator checks one form, IrrigationListValidator runs it over each list element, and
 * IrrigationApplicableValidator leaves out the method and water-added checks. Each one offers
 * ValidateValue, which checks a single named property.
 */
using System.Globalization;
using Zaldetor.Model.CFT.Misc;
using FluentValidation;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Zaldetor.Web.UI.Commons.Client.CFT.Models.Misc
{
    public class IrrigationFormModel
    {
        public int method { set; get; }
        /// <summary>
        /// The measurements start as empty CommonFormModel objects, so rules such as
        /// x.pumping_depth.Value do not hit a null on a form built with the parameterless
        /// constructor.
        /// </summary>
        public CommonFormModel pumping_depth { set; get; } = new CommonFormModel();
        public CommonFormModel horizontal_distance { set; get; } = new CommonFormModel();
        public CommonFormModel water_added { set; get; } = new CommonFormModel();
        public int power_source { set; get; }
        public int water_source { set; get; }
        public int allocation { set; get; }

        public IrrigationFormModel()
        {
        }

        /// <summary>
        /// The entity must not be null, since every field is read from it; the form gets new
        /// CommonFormModel objects built from the entity's measurements.
        /// </summary>
        public IrrigationFormModel(Irrigation irrigation)
        {
            method = irrigation.method;
            pumping_depth = new CommonFormModel(irrigation.pumping_depth);
            horizontal_distance = new CommonFormModel(irrigation.horizontal_distance);
            water_added = new CommonFormModel(irrigation.water_added);
            power_source = irrigation.power_source;
            water_source = irrigation.water_source;
            allocation = irrigation.allocation;
        }

        /// <summary>
        /// allocation is copied back even though no validator here has a rule for it.
        /// </summary>
        public Irrigation ToDbEntity()
        {
            return new Irrigation
            {
                method = method,
                pumping_depth = pumping_depth.ToDbEntity(),
                horizontal_distance = horizontal_distance.ToDbEntity(),
                water_added = water_added.ToDbEntity(),
                power_source = power_source,
                water_source = water_source,
                allocation = allocation,
            };
        }

        public class IrrigationValidator : AbstractValidator<IrrigationFormModel>
        {
            public IrrigationValidator()
            {
                // For these int codes, NotEmpty rejects 0, the default value, so 0 can never count
                // as a chosen method, water source or power source.
                RuleFor(x => x.method).NotEmpty().WithMessage("Method of irrigation is required.");
                RuleFor(x => x.water_source).NotEmpty().WithMessage("Water source is required.");
                RuleFor(x => x.power_source).NotEmpty().WithMessage("Power source is required.");
                // NotEmpty rejects 0, GreaterThan(0) rejects negatives, and DoublePrecision limits
                // the length; for example, -2 passes NotEmpty but fails GreaterThan.
                RuleFor(x => x.pumping_depth.Value).NotEmpty().WithMessage("Pumping depth is required.").GreaterThan(0).WithMessage("Pumping depth must be greater than 0.").Must(DoublePrecision).WithMessage("Ensure that there are no more than 10 digits before the decimal point and no more than 18 digits in total.");
                RuleFor(x => x.horizontal_distance.Value).NotEmpty().WithMessage("Horizontal distance is required.").GreaterThan(0).WithMessage("Horizontal distance must be greater than 0.").Must(DoublePrecision).WithMessage("Ensure that there are no more than 10 digits before the decimal point and no more than 18 digits in total.");
                RuleFor(x => x.pumping_depth.Unit).NotEmpty().WithMessage("Pumping depth unit is required.");
                RuleFor(x => x.horizontal_distance.Unit).NotEmpty().WithMessage("Horizontal distance unit is required.");
                RuleFor(x => x.water_added.Value).NotEmpty().WithMessage("Total water added is required.").GreaterThan(0).WithMessage("Total water added must be greater than 0.").Must(DoublePrecision).WithMessage("Ensure that there are no more than 10 digits before the decimal point and no more than 18 digits in total.");
                RuleFor(x => x.water_added.Unit).NotEmpty().WithMessage("Total water added unit is required.");
            }

            /// <summary>
            /// Counts characters in the invariant-culture text of the value. dot is the count
            /// before the '.', or the whole length if there is none, and total leaves out the '.'.
            /// For 12345.678, dot is 5 and total is 8, so it passes. For 12345678901, dot is 11, so
            /// it fails. InvariantCulture keeps '.' as the separator whatever the current culture.
            /// </summary>
            private bool DoublePrecision(double value)
            {
                string str = value.ToString(CultureInfo.InvariantCulture);
                int dot = str.IndexOf('.') == -1 ? str.Length : str.IndexOf('.');
                int total = str.IndexOf('.') == -1 ? str.Length : str.Length - 1;
                return !(dot > 10 || total > 18);
            }

            /// <summary>
            /// Validates only the property named by propertyName. It returns an empty array when
            /// that passes and each error message otherwise. model must be an IrrigationFormModel,
            /// or the cast throws.
            /// </summary>
            public Func<object, string, Task<IEnumerable<string>>> ValidateValue => async (model, propertyName) =>
            {
                var result = await ValidateAsync(ValidationContext<IrrigationFormModel>.CreateWithOptions((IrrigationFormModel)model, x => x.IncludeProperties(propertyName)));
                if (result.IsValid)
                    return Array.Empty<string>();
                return result.Errors.Select(e => e.ErrorMessage);
            };
        }

        public class IrrigationListValidator : AbstractValidator<List<IrrigationFormModel>>
        {
            public IrrigationListValidator()
            {
                // Each element is checked by the same IrrigationValidator rules; an empty list has
                // nothing to check, so it passes.
                RuleForEach(x => x).SetValidator(new IrrigationValidator());
            }

            public Func<object, string, Task<IEnumerable<string>>> ValidateValue => async (model, propertyName) =>
            {
                var result = await ValidateAsync(ValidationContext<List<IrrigationFormModel>>.CreateWithOptions((List<IrrigationFormModel>)model, x => x.IncludeProperties(propertyName)));
                if (result.IsValid)
                    return Array.Empty<string>();
                return result.Errors.Select(e => e.ErrorMessage);
            };
        }

        /// <summary>
        /// Has the IrrigationValidator rules except those for method and water_added, so a form
        /// with those unset can pass here.
        /// </summary>
        public class IrrigationApplicableValidator : AbstractValidator<IrrigationFormModel>
        {
            public IrrigationApplicableValidator()
            {
                RuleFor(x => x.water_source).NotEmpty().WithMessage("Water source is required.");
                RuleFor(x => x.power_source).NotEmpty().WithMessage("Power source is required.");
                RuleFor(x => x.pumping_depth.Value).NotEmpty().WithMessage("Pumping depth is required.").GreaterThan(0).WithMessage("Pumping depth must be greater than 0.").Must(DoublePrecision).WithMessage("Ensure that there are no more than 10 digits before the decimal point and no more than 18 digits in total.");
                RuleFor(x => x.horizontal_distance.Value).NotEmpty().WithMessage("Horizontal distance is required.").GreaterThan(0).WithMessage("Horizontal distance must be greater than 0.").Must(DoublePrecision).WithMessage("Ensure that there are no more than 10 digits before the decimal point and no more than 18 digits in total.");
                RuleFor(x => x.pumping_depth.Unit).NotEmpty().WithMessage("Pumping depth unit is required.");
                RuleFor(x => x.horizontal_distance.Unit).NotEmpty().WithMessage("Horizontal distance unit is required.");
            }

            /// <summary>
            /// A copy of IrrigationValidator.DoublePrecision; both must change together to keep the
            /// same limits.
            /// </summary>
            private bool DoublePrecision(double value)
            {
                string str = value.ToString(CultureInfo.InvariantCulture);
                int dot = str.IndexOf('.') == -1 ? str.Length : str.IndexOf('.');
                int total = str.IndexOf('.') == -1 ? str.Length : str.Length - 1;
                return !(dot > 10 || total > 18);
            }

            public Func<object, string, Task<IEnumerable<string>>> ValidateValue => async (model, propertyName) =>
            {
                var result = await ValidateAsync(ValidationContext<IrrigationFormModel>.CreateWithOptions((IrrigationFormModel)model, x => x.IncludeProperties(propertyName)));
                if (result.IsValid)
                    return Array.Empty<string>();
                return result.Errors.Select(e => e.ErrorMessage);
            };
        }
    }
}
