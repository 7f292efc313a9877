/*
 * Carries the storage section of a form between the Storage entity and the UI. One constructor
 * copies an entity's fields in, and ToDbEntity builds a new entity from the current values.
 * Temperature and time are CommonFormModel value-and-unit pairs, converted through their own
 * constructor and ToDbEntity. The nested validators check one form or a list of forms, and their
 * ValidateValue delegates return the errors for a single named property.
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
    public class StorageFormModel
    {
        /// <summary>
        /// Initialised so that the validator's rules on temperature.Value and time.Value have an
        /// object to read when the form is built with the empty constructor.
        /// </summary>
        public CommonFormModel temperature { get; set; } = new CommonFormModel();
        public CommonFormModel time { get; set; } = new CommonFormModel();

        public double cipc_application { get; set; }
        public double cipc_dose { get; set; }
        public string storage_power_source { get; set; }
        public string store_loading_power_source { get; set; }
        public string unloading_power_source { get; set; }
        public int stored_allocation { get; set; }
        public string notes { get; set; }

        /// <summary>
        /// Defaults to true and is neither filled by the entity constructor nor written by
        /// ToDbEntity, so its value stays within the form.
        /// </summary>
        public bool isStorageEnabled { get; set; } = true;

        public StorageFormModel()
        { }

        /// <summary>
        /// Copies each mapped field from the entity, passing temperature and time to new
        /// CommonFormModel instances.
        /// </summary>
        public StorageFormModel(Storage fieldSize)
        {
            notes = fieldSize.notes;
            cipc_application = fieldSize.cipc_application;
            cipc_dose = fieldSize.cipc_dose;
            storage_power_source = fieldSize.storage_power_source;
            store_loading_power_source = fieldSize.store_loading_power_source;
            unloading_power_source = fieldSize.unloading_power_source;
            stored_allocation = fieldSize.stored_allocation;
            temperature = new CommonFormModel(fieldSize.temperature);
            time = new CommonFormModel(fieldSize.time);
        }

        public Storage ToDbEntity() =>
            new Storage()
            {
                notes = notes,
                cipc_application = cipc_application,
                cipc_dose = cipc_dose,
                storage_power_source = storage_power_source,
                store_loading_power_source = store_loading_power_source,
                unloading_power_source = unloading_power_source,
                stored_allocation = stored_allocation,
                temperature = temperature.ToDbEntity(),
                time = time.ToDbEntity()
            };

        public class StorageValidator : AbstractValidator<StorageFormModel>
        {
            public StorageValidator()
            {
                // stored_allocation is an int, so NotEmpty rejects 0, and the Must rule then
                // limits it to 1 through 100: 0 and 101 fail while 100 passes.
                RuleFor(x => x.stored_allocation)
                    .NotEmpty().WithMessage("Percentage stored is required.")
                    .Must(x => x > 0 && !(x > 100))
                    .WithMessage("Percentage stored must be greater than 0 and less than or equal to 100.");

                RuleFor(x => x.store_loading_power_source)
                    .NotEmpty().WithMessage("Store loading energy source is required.");

                RuleFor(x => x.unloading_power_source)
                    .NotEmpty().WithMessage("Store unloading energy source is required.");

                RuleFor(x => x.storage_power_source)
                    .NotEmpty().WithMessage("Store energy source is required.");

                // NotEmpty rejects the default value of Value, and GreaterThan(1) is strict, so a
                // time of 1 fails and 2 passes; temperature below follows the same pattern.
                RuleFor(x => x.time.Value)
                    .NotEmpty().WithMessage("Time in storage is required.")
                    .GreaterThan(1).WithMessage("Time in storage must be greater than 1.")
                    .LessThan(99999).WithMessage("Time in storage must be less than or equal to 99999.");

                RuleFor(x => x.time.Unit)
                    .NotEmpty().WithMessage("Time in storage unit is required.");

                RuleFor(x => x.temperature.Value)
                    .NotEmpty().WithMessage("Temperature delta is required.")
                    .GreaterThan(1).WithMessage("Temperature delta must be greater than 1.")
                    .LessThan(99999).WithMessage("Temperature delta must be less than or equal to 99999.");

                RuleFor(x => x.temperature.Unit)
                    .NotEmpty().WithMessage("Temperature delta unit is required.");

                // With no NotEmpty rule, the default 0 is caught only by the Must rule, which
                // requires at least 1; cipc_dose below is checked the same way.
                RuleFor(x => x.cipc_application)
                    .Must(x => x >= 1).WithMessage("CIPC applications must be greater than or equal to 1.")
                    .LessThan(99999).WithMessage("CIPC applications must be less than or equal to 99999.");

                RuleFor(x => x.cipc_dose)
                    .Must(x => x >= 1).WithMessage("CIPC dose must be greater than or equal to 1.")
                    .LessThan(99999).WithMessage("CIPC dose must be less than or equal to 99999.");

                // The anchored pattern accepts only ASCII letters plus any Unicode digits,
                // punctuation, symbols and whitespace, so a letter such as é fails; Length(2, 200)
                // makes a two-character entry such as NA the shortest accepted note.
                RuleFor(x => x.notes)
                    .NotEmpty().WithMessage("Notes are required to describe the storage. If no notes to provide, enter “NA’.")
                    .Matches(@"^[a-zA-Z0-9\p{N}\p{P}\p{S}\s]+$").WithMessage("Notes can contain only Latin characters, digits, special characters and spaces.")
                    .Length(2, 200).WithMessage("Notes must contain at least 2 characters, and a maximum of 200 characters.");
            }

            /// <summary>
            /// Validates only the named property of the model. The model is cast to
            /// StorageFormModel, so another type throws InvalidCastException. Returns an empty
            /// array when the property passes, otherwise each error message.
            /// </summary>
            public Func<object, string, Task<IEnumerable<string>>> ValidateValue => async (model, propertyName) =>
            {
                ValidationResult result = await ValidateAsync(ValidationContext<StorageFormModel>.CreateWithOptions((StorageFormModel)model, x => x.IncludeProperties(propertyName)));
                if (result.IsValid)
                    return Array.Empty<string>();
                return result.Errors.Select(e => e.ErrorMessage);
            };
        }

        public class StorageListValidator : AbstractValidator<List<StorageFormModel>>
        {
            public StorageListValidator()
            {
                // Applies StorageValidator to each element, so an empty list is valid and the
                // failures of every item are reported together.
                RuleForEach(x => x).SetValidator(new StorageValidator());
            }

            public Func<object, string, Task<IEnumerable<string>>> ValidateValue => async (model, propertyName) =>
            {
                ValidationResult result = await ValidateAsync(ValidationContext<List<StorageFormModel>>.CreateWithOptions((List<StorageFormModel>)model, x => x.IncludeProperties(propertyName)));
                if (result.IsValid)
                    return Array.Empty<string>();
                return result.Errors.Select(e => e.ErrorMessage);
            };
        }
    }
}
