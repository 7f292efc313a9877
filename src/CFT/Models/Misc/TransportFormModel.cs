/*
 * Maps transport details between the Transport entity and an editable form, with weight and
 * distance held as CommonFormModel value-and-unit pairs. TransportValidator checks one form, and
 * TransportListValidator applies it to each element of a list. Both expose ValidateValue so that a
 * caller can get the messages for a single named property.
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
    public class TransportFormModel
    {
        /// <summary>
        /// Initialised so that the rules on weight.Value and distance.Value can read them on a form
        /// created with the empty constructor.
        /// </summary>
        public CommonFormModel weight { get; set; } = new CommonFormModel();
        public CommonFormModel distance { get; set; } = new CommonFormModel();
        public string mode { get; set; }
        public string notes { get; set; }

        public TransportFormModel()
        { }

        public TransportFormModel(Transport transport)
        {
            mode = transport.mode;
            // The entity names this property Notes while the form uses notes, and ToDbEntity maps
            // it back the same way.
            notes = transport.Notes;
            weight = new CommonFormModel(transport.weight);
            distance = new CommonFormModel(transport.distance);
        }

        public Transport ToDbEntity() =>
            new Transport()
            {
                mode = mode,
                Notes = notes,
                weight = weight.ToDbEntity(),
                distance = distance.ToDbEntity()
            };

        public class TransportValidator : AbstractValidator<TransportFormModel>
        {
            public TransportValidator()
            {
                RuleFor(x => x.mode)
                    .NotEmpty().WithMessage("Mode of transportation is required.");

                RuleFor(x => x.weight.Unit)
                    .NotEmpty().WithMessage("Weight unit is required.");

                // Weight must be set and strictly positive, so 0 is rejected, and any positive
                // value passes with no upper limit; distance below is checked the same way.
                RuleFor(x => x.weight.Value)
                    .NotEmpty().WithMessage("Weight is required.")
                    .GreaterThan(0).WithMessage("Weight must be greater than 0.");

                RuleFor(x => x.distance.Unit)
                    .NotEmpty().WithMessage("Distance unit is required.");

                RuleFor(x => x.distance.Value)
                    .NotEmpty().WithMessage("Distance is required.")
                    .GreaterThan(0).WithMessage("Distance must be greater than 0.");

                // Notes allow only ASCII letters, Unicode digits, punctuation, symbols and
                // whitespace, and must be 2 to 200 characters long.
                RuleFor(x => x.notes)
                    .NotEmpty().WithMessage("Notes are required to describe the use of this transportation. If no notes to provide, enter “NA”.")
                    .Matches(@"^[a-zA-Z0-9\p{N}\p{P}\p{S}\s]+$").WithMessage("Notes can contain only Latin characters, digits, special characters and spaces.")
                    .Length(2, 200).WithMessage("Notes must contain at least 2 characters, and a maximum of 200 characters.");
            }

            public Func<object, string, Task<IEnumerable<string>>> ValidateValue => async (model, propertyName) =>
            {
                // Restricts validation to the one property name through IncludeProperties; the
                // model is cast to TransportFormModel, so a different type throws.
                ValidationResult result = await ValidateAsync(ValidationContext<TransportFormModel>.CreateWithOptions((TransportFormModel)model, x => x.IncludeProperties(propertyName)));
                if (result.IsValid)
                    return Array.Empty<string>();
                return result.Errors.Select(e => e.ErrorMessage);
            };
        }

        public class TransportListValidator : AbstractValidator<List<TransportFormModel>>
        {
            public TransportListValidator()
            {
                // Each list element is checked with the rules of a new TransportValidator, and an
                // empty list produces no errors.
                RuleForEach(x => x).SetValidator(new TransportValidator());
            }

            public Func<object, string, Task<IEnumerable<string>>> ValidateValue => async (model, propertyName) =>
            {
                ValidationResult result = await ValidateAsync(ValidationContext<List<TransportFormModel>>.CreateWithOptions((List<TransportFormModel>)model, x => x.IncludeProperties(propertyName)));
                if (result.IsValid)
                    return Array.Empty<string>();
                return result.Errors.Select(e => e.ErrorMessage);
            };
        }
    }
}
