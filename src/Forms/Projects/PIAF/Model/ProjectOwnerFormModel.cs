/*
 * Holds a project owner's contact and address details for a form, loads them from a
 * ProjectPartyInformation entity and converts them back, and checks them with FluentValidation.
 * The stored phone string is split into CountryCode and Phone on load and joined again in
 * ToDbEntity, which also builds one Address object shared by the party and its ProjectProponent
 * copy. GetAddress produces the address alone, and the nested validator's ValidateValue delegate
 * reruns the rules for one named field at a time.
 */
using Zaldetor.Model.Misc;
using Zaldetor.Model.Projects.PIN;
using FluentValidation;
using Zaldetor.CosmosDB.Extensions;
using Zaldetor.Web.UI.Commons.Client.Extensions;

namespace Zaldetor.Web.UI.Commons.Client.Forms.Projects.PIAF.Model
{
    public class ProjectOwnerFormModel
    {
        /// <summary>
        /// Leaves every string empty, so a blank model fails each required-field rule until it is
        /// filled in.
        /// </summary>
        public ProjectOwnerFormModel()
        {

        }

        /// <summary>
        /// CountryCode and Phone are both derived from the single person.Phone string; a null
        /// person or a null Address throws NullReferenceException.
        /// </summary>
        public ProjectOwnerFormModel(ProjectPartyInformation person)
        {
            CountryCode = person.Phone.GetPhoneCountryCodeWithCountry();
            Phone = person.Phone.GetPhoneNumerWithoutCountryCode();
            Name = person.Name;
            Email = person.Email;
            AddressLine1 = person.Address.Line1;
            AddressLine2 = person.Address.Line2;
            City = person.Address.City;
            State = person.Address.State;
            Country = person.Address.Country;
            PostalCode = person.Address.PostalCode;
            // UpdatedAt is copied as is and returned unchanged by ToDbEntity.
            UpdatedAt = person.UpdatedAt;
        } //end PORT

        /// <summary>
        /// Returns a new entity on each call; the model keeps no reference to it.
        /// </summary>
        public ProjectPartyInformation ToDbEntity()
        {
            Address address = new()
            {
                Line1 = AddressLine1,
                Line2 = AddressLine2,
                City = City,
                State = State,
                Country = Country,
                PostalCode = PostalCode
            };
            
            // Name, phone and email are written twice, on the party and on its ProjectProponent,
            // and both point to the same Address instance, so changing one address later changes
            // the other. The phone is country code, one space, then the number with all spaces
            // removed: CountryCode "+1" and Phone "555 123 4567" give "+1 5551234567".
            ProjectPartyInformation person = 
                new ()
                {
                    Name = Name.TrimString(),
                    Phone = $"{CountryCode} {Phone.Replace(" ", string.Empty)}",
                    Email = Email,
                    UpdatedAt = UpdatedAt,
                    ProjectProponent = new ProjectProponent()
                    {
                        Name = Name.TrimString(),
                        Phone = $"{CountryCode} {Phone.Replace(" ", string.Empty)}",
                        Email = Email,
                        Address = address
                    },
                    Address = address
                };

            return person;
        }

        /// <summary>
        /// Static and uses no form state: it divides by 1024 twice in float arithmetic, so 5242880
        /// bytes gives 5.0 and 1536 bytes about 0.0015.
        /// </summary>
        public static double ConvertBytesToMegabytes(long bytes)
        {
            return (bytes / 1024f) / 1024f;
        } //end method

        /// <summary>
        /// Builds a fresh Address from the same six fields ToDbEntity uses, leaving out name, phone
        /// and email.
        /// </summary>
        public Address GetAddress()
        {
            Address address = new()
            {
                Line1 = AddressLine1,
                Line2 = AddressLine2,
                City = City,
                State = State,
                Country = Country,
                PostalCode = PostalCode
            };
            
            return address;
        } //end method
        
        public long UpdatedAt = default;
        public string Name = "";
        public string Phone = "";
        public string Email = "";
        public string AddressLine1 = "";
        public string AddressLine2 = "";
        public string City = "";
        public string State = "";
        public string Country = "";
        public string CountryCode = "";
        public string PostalCode = "";

        /// <summary>
        /// Validator
        /// </summary>
        public class ProjectOwnerFluentValidator : AbstractValidator<ProjectOwnerFormModel>
        {
            public ProjectOwnerFluentValidator()
            {
                // Only letters A–Z and whitespace are accepted, so a name with a hyphen or
                // apostrophe fails.
                RuleFor(x => x.Name)
                        .NotEmpty()
                            .WithMessage("Full name is required.")
                        .Matches("^[a-zA-Z\\s]+$")
                            .WithMessage("Full name can contain only Latin characters and whitespaces.")
                        .Length(3, 100)
                            .WithMessage("Full name must contain at least 3 characters and a maximum of 100 characters.");

                // Past NotEmpty, the format check comes from the shared EmailValidation extension
                // rule.
                RuleFor(x => x.Email)
                    .NotEmpty()
                        .WithMessage("Email address is required.")
                    .EmailValidation();

                // Accepts 5 to 10 word characters or dots, with any whitespace around or between
                // them: "555 123 4567" passes with 10 digits, while "555-1234" fails on the hyphen
                // and an 11-digit number fails on count. Spaces accepted here are stripped by
                // ToDbEntity.
                RuleFor(x => x.Phone)
                    .NotEmpty()
                        .WithMessage("Phone number is required.")
                    .Matches(@"^\s*(?:[\w\.]\s*){5,10}$")
                        .WithMessage("Must be a valid phone number.");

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
                            
                // Only presence is checked for CountryCode; no format rule applies to it here.
                RuleFor(x => x.CountryCode)
                    .NotEmpty()
                        .WithMessage("Country code is required.");
                            
                // Letters and digits only, with no spaces or hyphens; with NotEmpty the usable
                // length is 1 to 10.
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
                    // The cast throws InvalidCastException for any other model type; the nullable
                    // annotation does not prevent that.
                    ProjectOwnerFormModel? informationModel = (ProjectOwnerFormModel)model;
                    FluentValidation.Results.ValidationResult? results = await ValidateAsync(ValidationContext<ProjectOwnerFormModel>.CreateWithOptions(informationModel, x => x.IncludeProperties(propertyName)));

                    // An empty array signals a valid field; otherwise every failure message for
                    // propertyName is returned.
                    if (results.IsValid)
                        return Array.Empty<string>();

                    return results.Errors.Select(e => e.ErrorMessage);
                };
        } //end ProjectOwnerFluentValidator
    } //end ProjectOwnerFormModel
} //end namespace
