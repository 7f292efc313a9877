/*
 * Converts a stored ProjectPartyInformation record to flat, editable form fields and back, lists
 * field-level changes against the stored record, and validates the fields. The constructor splits
 * the stored phone into a country code and a local number, and ToDbEntity joins them again.
 * GetChangerHistory calls ToDbEntity, so phone comparisons use the stored format. Identity and
 * address values are written both to the party and to its nested ProjectProponent, and the
 * proponent copy is compared only when Entity is set. The nested validator holds per-field rules
 * and exposes ValidateValue to check one property at a time.
 */
using System.Text.RegularExpressions;
using Zaldetor.CosmosDB.Extensions;
using Zaldetor.Model.Misc;
using Zaldetor.Model.Projects.PDRP;
using Zaldetor.Model.Projects.PIN;
using Zaldetor.Web.UI.Commons.Client.Extensions;
using Zaldetor.Web.UI.Commons.Client.Forms.Projects.ChangeHistory;
using FluentValidation;
using Microsoft.AspNetCore.Components.Forms;

namespace Zaldetor.Web.UI.Commons.Client.Forms.Projects.PIN.Model;

public class ProjectPartyInformationFormModel
{
    /// <summary>
    /// Copied to and from the stored record unchanged; no rule in this class reads it.
    /// </summary>
    public bool Empty;
    public bool Entity;
    /// <summary>
    /// Holds a newly chosen file, while GovernmentIdPath keeps the stored reference; the change
    /// history receives both.
    /// </summary>
    public IBrowserFile? GovernmentId;
    /// <summary>
    /// This timestamp and UpdatedAt are only copied through; nothing here sets them.
    /// </summary>
    public long GovernmentIdUploadedAt;
    public string Name = "";
    public string Phone = "";
    public string Email = "";
    public string EntityName = "";
    public string BusinessNumber = "";
    public string GovernmentIdPath = "";

    public string AddressLine1 = "";
    public string AddressLine2 = "";
    public string City = "";
    public string State = "";
    public string Country = "";
    /// <summary>
    /// Filled from the stored phone's prefix; ToDbEntity puts it back in front of Phone, followed
    /// by a space.
    /// </summary>
    public string CountryCode = "";
    public string PostalCode = "";
    public long UpdatedAt;

    /// <summary>
    /// Leaves every string empty and every flag false, which gives a blank form.
    /// </summary>
    public ProjectPartyInformationFormModel()
    {
    }

    /// <summary>
    /// Reads person.ProjectProponent and person.Address without null checks, so the record must
    /// already carry both.
    /// </summary>
    public ProjectPartyInformationFormModel(ProjectPartyInformation person)
    {
        // The stored phone is split into a country code and the rest; ToDbEntity reverses this.
        CountryCode = person.Phone.GetPhoneCountryCodeWithCountry();
        Phone = person.Phone.GetPhoneNumerWithoutCountryCode();
        Name = person.Name;
        Email = person.Email;
        Empty = person.Empty;
        GovernmentIdPath = person.GovernmentId;
        GovernmentIdUploadedAt = person.GovernmentIdUploadedAt;

        // Entity fields come only from the proponent, while name, phone, email and ID come from
        // the party itself.
        Entity = person.ProjectProponent.IsEntity;
        EntityName = person.ProjectProponent.EntityName;
        BusinessNumber = person.ProjectProponent.BusinessNumber;

        AddressLine1 = person.Address.Line1;
        AddressLine2 = person.Address.Line2;
        City = person.Address.City;
        State = person.Address.State;
        Country = person.Address.Country;
        PostalCode = person.Address.PostalCode;
        UpdatedAt = person.UpdatedAt;
    }

    /// <summary>
    /// Removes every space from Phone and joins it to CountryCode with one space: "+1" and "555 123
    /// 4567" give "+1 5551234567". Party and proponent share the same Address instance, so a later
    /// change to one address shows in both.
    /// </summary>
    public ProjectPartyInformation ToDbEntity()
    {
        var address = new Address
        {
            Line1 = AddressLine1,
            Line2 = AddressLine2,
            City = City,
            State = State,
            Country = Country,
            PostalCode = PostalCode
        };

        // The proponent repeats the party's name, phone, email, ID and timestamps and adds the
        // entity fields.
        var reportedBy = new ProjectPartyInformation
        {
            Name = Name,
            Phone = $"{CountryCode} {Phone.Replace(" ", string.Empty)}",
            Email = Email,
            Empty = Empty,
            GovernmentId = GovernmentIdPath,
            GovernmentIdUploadedAt = GovernmentIdUploadedAt,
            UpdatedAt = UpdatedAt,
            ProjectProponent = new ProjectProponent
            {
                Name = Name,
                Phone = $"{CountryCode} {Phone.Replace(" ", string.Empty)}",
                Email = Email,
                Empty = Empty,
                GovernmentId = GovernmentIdPath,
                GovernmentIdUploadedAt = GovernmentIdUploadedAt,
                UpdatedAt = UpdatedAt,
                IsEntity = Entity,
                EntityName = EntityName,
                BusinessNumber = BusinessNumber,
                Address = address
            },
            Address = address
        };
        return reportedBy;
    }

    /// <summary>
    /// Divides twice by 1024 in float precision and then widens the result to double: 5,242,880
    /// bytes gives 5.0.
    /// </summary>
    public static double ConvertBytesToMegabytes(long bytes)
    {
        return (bytes / 1024f) / 1024f;
    }

    /// <summary>
    /// Maps the same fields as the address block in ToDbEntity but returns a separate instance on
    /// each call.
    /// </summary>
    public Address GetAddress()
    {
        return new Address
        {
            Line1 = AddressLine1,
            Line2 = AddressLine2,
            City = City,
            State = State,
            Country = Country,
            PostalCode = PostalCode
        };
    }

    /// <summary>
    /// Each call to ChangeHistoryCommon compares a new value with the stored one under a key made
    /// of formName and the field path, adding to list. Entries therefore follow the order of these
    /// calls.
    /// </summary>
    public static List<PDRPChangedProperty> GetChangerHistory(string formName, ProjectPartyInformationFormModel newModel, ProjectPartyInformation oldModel)
    {
        var list = new List<PDRPChangedProperty>();
        // Trimming drops the leading space left by an empty CountryCode (" 5551234567") and the
        // trailing one left by an empty Phone ("+1 ").
        var phone = newModel.ToDbEntity().Phone.Trim();
        ChangeHistoryCommon.GetChangedProperty(list, newModel.Name, oldModel.Name, formName + ".Name");
        ChangeHistoryCommon.GetChangedProperty(list, phone, oldModel.Phone, formName + ".Phone");
        ChangeHistoryCommon.GetChangedProperty(list, newModel.Email, oldModel.Email, formName + ".Email");
        // The file check receives both the new upload and the existing path for comparison with
        // the stored ID.
        ChangeHistoryCommon.GetChangedPropertyForFile(list, newModel.GovernmentId, newModel.GovernmentIdPath, oldModel.GovernmentId, formName + ".GovernmentId");
        // Proponent copies are compared only when the new model is an entity, based on the new
        // model's Entity value.
        if (newModel.Entity)
        {
            ChangeHistoryCommon.GetChangedProperty(list, newModel.EntityName, oldModel.ProjectProponent.EntityName, $"{formName}.ProjectProponent.EntityName");
            ChangeHistoryCommon.GetChangedProperty(list, newModel.BusinessNumber, oldModel.ProjectProponent.BusinessNumber, $"{formName}.ProjectProponent.BusinessNumber");
            ChangeHistoryCommon.GetChangedProperty(list, newModel.Name, oldModel.ProjectProponent.Name, $"{formName}.ProjectProponent.Name");
            ChangeHistoryCommon.GetChangedProperty(list, phone, oldModel.ProjectProponent.Phone, $"{formName}.ProjectProponent.Phone");
            ChangeHistoryCommon.GetChangedProperty(list, newModel.Email, oldModel.ProjectProponent.Email, $"{formName}.ProjectProponent.Email");
            ChangeHistoryCommon.GetChangedPropertyForFile(list, newModel.GovernmentId, newModel.GovernmentIdPath, oldModel.ProjectProponent.GovernmentId, $"{formName}.ProjectProponent.GovernmentId");
            ChangeHistoryCommon.GetChangedProperty(list, newModel.AddressLine1, oldModel.ProjectProponent.Address.Line1, $"{formName}.ProjectProponent.Address.Line1");
            ChangeHistoryCommon.GetChangedProperty(list, newModel.AddressLine2, oldModel.ProjectProponent.Address.Line2, $"{formName}.ProjectProponent.Address.Line2");
            ChangeHistoryCommon.GetChangedProperty(list, newModel.City, oldModel.ProjectProponent.Address.City, $"{formName}.ProjectProponent.Address.City");
            ChangeHistoryCommon.GetChangedProperty(list, newModel.State, oldModel.ProjectProponent.Address.State, $"{formName}.ProjectProponent.Address.State");
            ChangeHistoryCommon.GetChangedProperty(list, newModel.Country, oldModel.ProjectProponent.Address.Country, $"{formName}.ProjectProponent.Address.Country");
            ChangeHistoryCommon.GetChangedProperty(list, newModel.PostalCode, oldModel.ProjectProponent.Address.PostalCode, $"{formName}.ProjectProponent.Address.PostalCode");
        }

        // The party's own address is compared whether or not Entity is set.
        ChangeHistoryCommon.GetChangedProperty(list, newModel.AddressLine1, oldModel.Address.Line1, $"{formName}.Address.Line1");
        ChangeHistoryCommon.GetChangedProperty(list, newModel.AddressLine2, oldModel.Address.Line2, $"{formName}.Address.Line2");
        ChangeHistoryCommon.GetChangedProperty(list, newModel.City, oldModel.Address.City, $"{formName}.Address.City");
        ChangeHistoryCommon.GetChangedProperty(list, newModel.State, oldModel.Address.State, $"{formName}.Address.State");
        ChangeHistoryCommon.GetChangedProperty(list, newModel.Country, oldModel.Address.Country, $"{formName}.Address.Country");
        ChangeHistoryCommon.GetChangedProperty(list, newModel.PostalCode, oldModel.Address.PostalCode, $"{formName}.Address.PostalCode");
        return list;
    }

    public class ProjectPartyInformationFluentValidator : AbstractValidator<ProjectPartyInformationFormModel>
    {
        public ProjectPartyInformationFluentValidator()
        {
            RuleFor(x => x.Name)
                .NotEmpty()
                .WithMessage("Full name is required.")
                .Matches("^[a-zA-Z\\s]+$")
                .WithMessage("Full name can contain only Latin characters and whitespaces.")
                .Length(3, 100)
                .WithMessage("Full name must contain at least 3 characters and a maximum of 100 characters.");

            RuleFor(x => x.Email)
                .NotEmpty()
                .WithMessage("Email address is required.")
                .EmailValidation();

            // Each of the three checks returns true when Entity is false, so the entity name is
            // validated only for entities.
            RuleFor(x => x.EntityName)
                .Must((model, entityName) =>
                {
                    if (!model.Entity) return true;
                    if (string.IsNullOrEmpty(entityName)) return false;
                    return true;
                })
                .WithMessage("Entity name is required.")
                .Must((model, entityName) =>
                {
                    // The pattern uses * and accepts an empty string; the required check above
                    // reports the empty case.
                    return model.Entity ? Regex.Match(entityName, @"^[a-zA-Z\s]*$").Success : true;
                })
                .WithMessage("Entity name can contain only Latin characters and whitespaces.")
                .Must((model, entityName) =>
                {
                    if (!model.Entity) return true;
                    // Length includes whitespace, so "AB " counts as 3 characters and passes.
                    int count = entityName.Length;
                    if (count < 3 || count > 100) return false;
                    return true;
                })
                .WithMessage("Entity name must contain at least 3 characters and a maximum of 100 characters.");
            
            // Uses the same Entity gating as EntityName; this field has no length limit.
            RuleFor(x => x.BusinessNumber)
                .Must((model, businessNumber) =>
                {
                    if (!model.Entity) return true;
                    if (string.IsNullOrEmpty(businessNumber)) return false;
                    return true;
                })
                .WithMessage("Business number is required. ")
                .Must((model, businessNumber) =>
                {
                    // Accepts digits, whitespace and dashes, such as "12-345 678"; letters fail.
                    return model.Entity ? Regex.Match(businessNumber, @"^[0-9\s-]+$").Success : true;
                })
                .WithMessage("Business number can contain only numbers, whitespaces, and dashes (-).");

            // Allows leading whitespace and then 5 to 10 word characters or dots, each of which
            // may be followed by whitespace. "555 123 4567" has 10 digits and passes; 11 digits
            // fail. \w also accepts letters and underscores.
            RuleFor(x => x.Phone)
                .NotEmpty()
                .WithMessage("Phone number is required.")
                .Matches(@"^\s*(?:[\w\.]\s*){5,10}$")
                .WithMessage("Must be a valid phone number.");

            // \p{P} is the Unicode punctuation category, so "12 Main St., Apt #4" passes, but "+"
            // is a math symbol and fails.
            RuleFor(x => x.AddressLine1)
                .NotEmpty()
                .WithMessage("Address line 1 is required.")
                .Matches(@"^[a-zA-Z0-9\s\p{P}]+$")
                .WithMessage("Address line 1 can contain only Latin characters, numbers, punctuation, and whitespaces.")
                .Length(3, 100)
                .WithMessage("Address line 1 must contain at least 3 characters and a maximum of 100 characters.");

            When(x => !string.IsNullOrEmpty(x.AddressLine2), () =>
            {
                RuleFor(x => x.AddressLine2)
                    .Matches(@"^[a-zA-Z0-9\s\p{P}]+$")
                    .WithMessage("Address line 2 can contain only Latin characters, numbers, punctuation, and whitespaces.")
                    .Length(0, 100)
                    .WithMessage("Address line 2 must contain a maximum of 100 characters.");
            });

            // Letters and whitespace only, so a city with punctuation, such as "St. John's",
            // fails.
            RuleFor(x => x.City)
                .NotEmpty()
                .WithMessage("City name is required.")
                .Matches(@"^[a-zA-Z\s]+$")
                .WithMessage("City can contain only Latin characters.")
                .Length(2, 100)
                .WithMessage("City must contain at least 2 characters and a maximum of 100 characters.");

            // Uses the same character and length rules as City.
            RuleFor(x => x.State)
                .NotEmpty()
                .WithMessage("State/Province is required.")
                .Matches(@"^[a-zA-Z\s]+$")
                .WithMessage("State/Province can contain only Latin characters.")
                .Length(2, 100)
                .WithMessage("State/Province must contain at least 2 characters and a maximum of 100 characters.");

            // The character class holds a literal space rather than \s, so a tab or newline in the
            // name fails.
            RuleFor(x => x.Country)
                .NotEmpty()
                .WithMessage("Country is required.")
                .Matches(@"^[a-z A-Z]+$")
                .WithMessage("Country can contain only Latin characters and spaces.")
                .Length(2, 100)
                .WithMessage("Country must contain at least 2 characters and a maximum of 100 characters.");

            // Only presence is checked; the value comes from the phone split or from user input.
            RuleFor(x => x.CountryCode)
                .NotEmpty()
                .WithMessage("Country code is required.");

            // No spaces or dashes are allowed, so "K1A 0B6" fails while "K1A0B6" passes; Length(0,
            // 10) sets only a maximum.
            RuleFor(x => x.PostalCode)
                .NotEmpty()
                .WithMessage("ZIP/Postal Code is required.")
                .Matches(@"^[a-zA-Z\d]+$")
                .WithMessage("ZIP/Postal Code can contain only Latin characters and numbers.")
                .Length(0, 10)
                .WithMessage("ZIP/Postal Code must contain a maximum of 10 characters.");
        }

        /// <summary>
        /// Runs the whole validator restricted by IncludeProperties to the one named property and
        /// returns its messages, or an empty array if it passes. The model is cast directly, so an
        /// object of any other type throws InvalidCastException.
        /// </summary>
        public Func<object, string, Task<IEnumerable<string>>> ValidateValue => async (model, propertyName) =>
        {
            var company = (ProjectPartyInformationFormModel)model;
            var result = await ValidateAsync(ValidationContext<ProjectPartyInformationFormModel>.CreateWithOptions(company, x => x.IncludeProperties(propertyName)));
            if (result.IsValid)
                return Array.Empty<string>();
            return result.Errors.Select(e => e.ErrorMessage);
        };
    }
}
