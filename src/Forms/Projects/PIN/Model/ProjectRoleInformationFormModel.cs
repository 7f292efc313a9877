/*
 * A form model for a project party, converted from and back to the stored ProjectRoleInformation.
 * The stored phone is one string: on load it is split into a country code and a local number, and
 * on save it is rebuilt from them. The flat address fields map to and from the nested Address. The
 * government ID file stays on the form; only its stored path and upload time round-trip. The
 * nested validator checks the name, contact and address fields but not the second address line or
 * the ID path.
 */
using FluentValidation;
using Microsoft.AspNetCore.Components.Forms;
using Zaldetor.CosmosDB.Extensions;
using Zaldetor.Model.Misc;
using Zaldetor.Model.Projects.PIN;
using Zaldetor.Web.UI.Commons.Client.Extensions;

namespace Zaldetor.Web.UI.Commons.Client.Forms.Projects.PIN.Model;

/// <summary>A project party: contact, government ID and address.</summary>
public class ProjectRoleInformationFormModel
{
    public string Name { get; set; } = "";
    public string Phone { get; set; } = "";
    public string CountryCode { get; set; } = "";
    public string Email { get; set; } = "";
    public IBrowserFile GovernmentId { get; set; }
    public string GovernmentIdPath { get; set; } = "";
    public long GovernmentIdUploadedAt { get; set; }
    public string AddressLine1 { get; set; } = "";
    public string AddressLine2 { get; set; } = "";
    public string City { get; set; } = "";
    public string State { get; set; } = "";
    public string Country { get; set; } = "";
    public string PostalCode { get; set; } = "";

    public ProjectRoleInformationFormModel()
    {
    }

    public ProjectRoleInformationFormModel(ProjectRoleInformation party)
    {
        Name = party.Name;
        CountryCode = party.Phone.GetPhoneCountryCodeWithCountry();
        Phone = party.Phone.GetPhoneNumerWithoutCountryCode();
        Email = party.Email;
        GovernmentIdPath = party.GovernmentId;
        GovernmentIdUploadedAt = party.GovernmentIdUploadedAt;
        // Address is read directly, so a stored party with a null Address throws here.
        AddressLine1 = party.Address.Line1;
        AddressLine2 = party.Address.Line2;
        City = party.Address.City;
        State = party.Address.State;
        Country = party.Address.Country;
        PostalCode = party.Address.PostalCode;
    }

    /// <summary>
    /// The phone is saved as the country code, one space and the local number with all spaces
    /// removed. For example, code "+1" and local "555 123 4567" give "+1 5551234567".
    /// </summary>
    public ProjectRoleInformation ToDbEntity() => new()
    {
        Name = Name,
        Phone = $"{CountryCode} {Phone.Replace(" ", string.Empty)}",
        Email = Email,
        GovernmentId = GovernmentIdPath,
        GovernmentIdUploadedAt = GovernmentIdUploadedAt,
        Address = new Address
        {
            Line1 = AddressLine1,
            Line2 = AddressLine2,
            City = City,
            State = State,
            Country = Country,
            PostalCode = PostalCode
        }
    };

    public class ProjectRoleInformationFluentValidator : AbstractValidator<ProjectRoleInformationFormModel>
    {
        public ProjectRoleInformationFluentValidator()
        {
            // Full names allow only ASCII letters and whitespace, so hyphens, apostrophes and
            // accented letters fail.
            RuleFor(x => x.Name)
                .NotEmpty().WithMessage("Full name is required.")
                .Matches("^[a-zA-Z\\s]+$").WithMessage("Full name can contain only Latin characters and whitespaces.")
                .Length(3, 100).WithMessage("Full name must contain at least 3 characters and a maximum of 100 characters.");
            RuleFor(x => x.Email)
                .NotEmpty().WithMessage("Email address is required.")
                .EmailValidation();
            // Allows 5 to 10 characters that are word characters (letters, digits, underscore) or
            // dots, with whitespace anywhere around them. For example, "555 1234" (7 characters)
            // passes, "555-1234" fails on the hyphen, and 11 digits fail.
            RuleFor(x => x.Phone)
                .NotEmpty().WithMessage("Phone number is required.")
                .Matches(@"^\s*(?:[\w\.]\s*){5,10}$").WithMessage("Must be a valid phone number.");
            RuleFor(x => x.CountryCode)
                .NotEmpty().WithMessage("Country code is required.");
            // Only the first address line has a length rule; the second line is not checked at
            // all.
            RuleFor(x => x.AddressLine1)
                .NotEmpty().WithMessage("Address line 1 is required.")
                .Length(3, 100).WithMessage("Address line 1 must contain at least 3 characters and a maximum of 100 characters.");
            RuleFor(x => x.City)
                .NotEmpty().WithMessage("City name is required.");
            RuleFor(x => x.State)
                .NotEmpty().WithMessage("State/Province is required.");
            RuleFor(x => x.Country)
                .NotEmpty().WithMessage("Country is required.");
            // Only ASCII letters and digits are accepted, so a ZIP+4 such as "12345-6789" or any
            // code with a space fails.
            RuleFor(x => x.PostalCode)
                .NotEmpty().WithMessage("ZIP/Postal Code is required.")
                .Matches(@"^[a-zA-Z\d]+$").WithMessage("ZIP/Postal Code can contain only Latin characters and numbers.");
        }

        public Func<object, string, Task<IEnumerable<string>>> ValidateValue => async (model, propertyName) =>
        {
            var result = await ValidateAsync(ValidationContext<ProjectRoleInformationFormModel>.CreateWithOptions((ProjectRoleInformationFormModel)model, x => x.IncludeProperties(propertyName)));
            return result.IsValid ? Array.Empty<string>() : result.Errors.Select(e => e.ErrorMessage);
        };
    }
}
