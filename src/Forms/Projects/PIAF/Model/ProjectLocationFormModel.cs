/*
 * Holds a project location's address fields for a form, copies them from and back to a
 * ProjectLocation entity, and checks them with FluentValidation. The copy constructor loads an
 * existing entity, the form binds to the public fields, and ToDbEntity builds a new entity from
 * whatever the fields hold at that moment. The nested validator declares one rule chain per field,
 * and its ValidateValue delegate reruns only the chain for one named field, so errors can be shown
 * per input.
 */
using FluentValidation;
using Zaldetor.Model.Projects.PIN;
using Zaldetor.Web.UI.Commons.Client.Extensions;

namespace Zaldetor.Web.UI.Commons.Client.Forms.Projects.PIAF.Model
{
    public class ProjectLocationFormModel
    {
        /// <summary>
        /// Leaves every string empty and both flags at their defaults, so a blank model fails each
        /// required-field rule until it is filled in.
        /// </summary>
        public ProjectLocationFormModel()
        {

        }
        /// <summary>
        /// Copies each entity value into the matching field; a null projectLocation throws
        /// NullReferenceException on the first read.
        /// </summary>
        public ProjectLocationFormModel(ProjectLocation projectLocation)
        {
            AddressLine1 = projectLocation.Line1;
            AddressLine2 = projectLocation.Line2;
            City = projectLocation.City;
            State = projectLocation.State;
            Country = projectLocation.Country;
            PostalCode = projectLocation.PostalCode;
            // UpdatedAt is carried through unchanged, so ToDbEntity hands back the same stamp it
            // received; nothing here refreshes it.
            UpdatedAt = projectLocation.UpdatedAt;
            UseProjectOwnerAddress = projectLocation.UseProjectOwnerAddress;
        } //end PORT
        
        /// <summary>
        /// Returns a new ProjectLocation on each call; the model keeps no reference to it, so later
        /// edits to the fields do not reach an entity already returned.
        /// </summary>
        public ProjectLocation ToDbEntity()
        {
            return new ()
            {
                Line1 = AddressLine1,
                Line2 = AddressLine2,
                City = City,
                State = State,
                Country = Country,
                PostalCode = PostalCode,
                UpdatedAt = UpdatedAt,
                UseProjectOwnerAddress = UseProjectOwnerAddress
            };
        } //end ToDbEntity()

        public long UpdatedAt = default;
        public bool UseProjectOwnerAddress = default;
        public string AddressLine1 = "";
        public string AddressLine2 = "";
        public string City = "";
        public string State = "";
        public string Country = "";
        public string PostalCode = "";

        /// <summary>
        /// Validator
        /// </summary>
        public class ProjectLocationFluentValidator : AbstractValidator<ProjectLocationFormModel>
        {
            public ProjectLocationFluentValidator()
            {
                // The regex accepts letters A–Z, digits, whitespace and any Unicode punctuation,
                // so "12 Main St., Apt #4" passes.
                RuleFor(x => x.AddressLine1)
                    .NotEmpty()
                        .WithMessage("Address line 1 is required.")
                    .Matches("^[a-zA-Z0-9\\s\\p{P}]+$")
                        .WithMessage("Address line 1 can contain only Latin characters, numbers, punctuation, and whitespaces.")
                    .Length(3, 100)
                        .WithMessage("Address line 1 must contain at least 3 characters and a maximum of 100 characters.");

                When(x => !string.IsNullOrEmpty(x.AddressLine2), () => {
                RuleFor(x => x.AddressLine2)
                    .Matches("^[a-zA-Z0-9\\s\\p{P}]+$")
                        .WithMessage("Address line 2 can contain only Latin characters, numbers, punctuation, and whitespaces.")
                    .Length(0, 100)
                        .WithMessage("Address line 2 must contain a maximum of 100 characters.");
                });

                // City, State and Country accept only letters A–Z and whitespace, so a value with
                // a digit, period or hyphen, such as "St. Louis", is rejected.
                RuleFor(x => x.City)
                    .NotEmpty()
                        .WithMessage("City name is required.")
                    .Matches("^[a-zA-Z\\s]+$")
                        .WithMessage("City can contain only Latin characters.")
                    .Length(2, 100)
                        .WithMessage("City must contain at least 2 characters and a maximum of 100 characters.");
                
                RuleFor(x => x.State)
                    .NotEmpty()
                        .WithMessage("State/Province is required.")
                    .Matches("^[a-zA-Z\\s]+$")
                        .WithMessage("State/Province can contain only Latin characters.")
                    .Length(2, 100)
                        .WithMessage("State/Province must contain at least 2 characters and a maximum of 100 characters.");
                
                RuleFor(x => x.Country)
                    .NotEmpty()
                        .WithMessage("Country is required.")
                    .Matches("^[a-zA-Z\\s]+$")
                        .WithMessage("Country can contain only Latin characters and spaces.")
                    .Length(2, 100)
                        .WithMessage("Country must contain at least 2 characters and a maximum of 100 characters.");
                            
                // Only letters and digits are allowed, with no spaces or hyphens, so "12345"
                // passes while "12345-6789" fails; with NotEmpty the usable length is 1 to 10.
                RuleFor(x => x.PostalCode)
                    .NotEmpty()
                        .WithMessage("ZIP/Postal Code is required.")
                    .Matches("^[a-zA-Z\\d]+$")
                        .WithMessage("ZIP/Postal Code can contain only Latin characters and numbers.")
                    .Length(0, 10)
                        .WithMessage("ZIP/Postal Code must contain a maximum of 10 characters.");
            } //end ctor

            /// <summary>
            /// Used by ValidationForm to validate individual properties. See: https://mudblazor.com/components/form#binding-validation-per-field-programmatically
            /// </summary>
            public Func<object, string, Task<IEnumerable<string>>> ValidateValue => async (model, propertyName) =>
            {
                // The cast throws InvalidCastException for any other model type; IncludeProperties
                // limits the run to the rules registered for propertyName.
                FluentValidation.Results.ValidationResult? results = await ValidateAsync(ValidationContext<ProjectLocationFormModel>.CreateWithOptions((ProjectLocationFormModel)model, x => x.IncludeProperties(propertyName)));

                // An empty array signals a valid field; otherwise every failure message for that
                // field is returned.
                if (results.IsValid)
                    return Array.Empty<string>();

                return results.Errors.Select(e => e.ErrorMessage);
            };
        } //end ProjectLocationFluentValidator
    } //end ProjectLocationFormModel()
} //emd namespace
