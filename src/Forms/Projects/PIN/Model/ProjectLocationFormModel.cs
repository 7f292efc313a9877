/*
 * Backs the project-location form: six address strings and a flag for using the project owner's
 * address, copied to and from the ProjectLocation entity, where AddressLine1 and AddressLine2 map
 * to Line1 and Line2. The nested validator enforces required fields, character sets and lengths.
 * ValidateValue runs just one named property's rules for the UI. GetChangerHistory compares the
 * six address strings against the stored entity. UpdatedAt and UseProjectOwnerAddress are copied
 * both ways but are neither validated nor compared.
 */
using Zaldetor.Model.Projects.PIN;
using FluentValidation;
using FluentValidation.Results;
using Zaldetor.Model.Projects.PDRP;
using Zaldetor.Web.UI.Commons.Client.Forms.Projects.ChangeHistory;

namespace Zaldetor.Web.UI.Commons.Client.Forms.Projects.PIN.Model
{
    public class ProjectLocationFormModel
    {
        /// <summary>
        /// Fields start as empty strings, so a new form fails the required-field rules until they
        /// are filled in.
        /// </summary>
        public string AddressLine1 = "";
        public string AddressLine2 = "";
        public string City = "";
        public string State = "";
        public string Country = "";
        
        public string PostalCode = "";

        public ProjectLocationFormModel()
        {
        }

        /// <summary>
        /// Straight copy of the entity with no defaulting, so a null string on the entity stays
        /// null here.
        /// </summary>
        public ProjectLocationFormModel(Zaldetor.Model.Projects.PIN.ProjectLocation projectLocation)
        {
            AddressLine1 = projectLocation.Line1;
            AddressLine2 = projectLocation.Line2;
            City = projectLocation.City;
            State = projectLocation.State;
            Country = projectLocation.Country;
            PostalCode = projectLocation.PostalCode;            
            UpdatedAt = projectLocation.UpdatedAt;
            UseProjectOwnerAddress = projectLocation.UseProjectOwnerAddress;
        }

        /// <summary>
        /// Builds a new entity on each call; UpdatedAt is passed back as it was loaded.
        /// </summary>
        public Zaldetor.Model.Projects.PIN.ProjectLocation ToDbEntity()
        {
            return new Zaldetor.Model.Projects.PIN.ProjectLocation()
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
        }

        public long UpdatedAt;
        /// <summary>
        /// Copied to and from the entity but never checked by the validator; the address rules
        /// still apply when it is true.
        /// </summary>
        public bool UseProjectOwnerAddress = false;

        public class ProjectLocationFluentValidator : AbstractValidator<ProjectLocationFormModel>
        {
            public ProjectLocationFluentValidator()
            {
                // Bounds are inclusive: a 2-character value fails and a 3-character one passes; \s
                // admits tabs and newlines as well as spaces.
                RuleFor(x => x.AddressLine1)
                    .NotEmpty().WithMessage("Address line 1 is required.")
                    .Matches(@"^[a-zA-Z0-9\s\p{P}]+$").WithMessage("Address line 1 can contain only Latin characters, numbers, punctuation, and whitespaces.")
                    .Length(3, 100).WithMessage("Address line 1 must contain at least 3 characters and a maximum of 100 characters.");

                // AddressLine2 is optional: an empty or null value skips both rules, and otherwise
                // only the pattern and the 100-character ceiling apply.
                When(x => !string.IsNullOrEmpty(x.AddressLine2), () =>
                {
                    RuleFor(x => x.AddressLine2)
                        .Matches(@"^[a-zA-Z0-9\s\p{P}]+$").WithMessage("Address line 2 can contain only Latin characters, numbers, punctuation, and whitespaces.")
                        .Length(0, 100).WithMessage("Address line 2 must contain a maximum of 100 characters.");
                });

                // City and State allow only ASCII letters and whitespace, so names containing
                // hyphens, apostrophes, digits or accented letters fail the pattern.
                RuleFor(x => x.City)
                    .NotEmpty().WithMessage("City name is required.")
                    .Matches(@"^[a-zA-Z\s]+$").WithMessage("City can contain only Latin characters.")
                    .Length(2, 100).WithMessage("City must contain at least 2 characters and a maximum of 100 characters.");

                RuleFor(x => x.State)
                    .NotEmpty().WithMessage("State/Province is required.")
                    .Matches(@"^[a-zA-Z\s]+$").WithMessage("State/Province can contain only Latin characters.")
                    .Length(2, 100).WithMessage("State/Province must contain at least 2 characters and a maximum of 100 characters.");

                // Unlike City, only a literal space is allowed besides letters, so a tab or
                // newline fails.
                RuleFor(x => x.Country)
                    .NotEmpty().WithMessage("Country is required.")
                    .Matches(@"^[a-z A-Z]+$").WithMessage("Country can contain only Latin characters and spaces.")
                    .Length(2, 100).WithMessage("Country must contain at least 2 characters and a maximum of 100 characters.");

                // NotEmpty already rejects empty text, so the effective length is 1 to 10; spaces
                // and hyphens are not allowed, so a code written as 12345-6789 fails on the
                // hyphen.
                RuleFor(x => x.PostalCode)
                    .NotEmpty().WithMessage("ZIP/Postal Code is required.")
                    .Matches(@"^[a-zA-Z\d]+$").WithMessage("ZIP/Postal Code can contain only Latin characters and numbers.")
                    .Length(0, 10).WithMessage("ZIP/Postal Code must contain a maximum of 10 characters.");
            }

            /// <summary>
            /// Same per-property delegate as the description form: casts to this model, runs only
            /// the rules for propertyName, and returns its messages, or an empty array when the
            /// property is valid.
            /// </summary>
            public Func<object, string, Task<IEnumerable<string>>> ValidateValue => async (model, propertyName) =>
            {
                ValidationResult result = await ValidateAsync(ValidationContext<ProjectLocationFormModel>.CreateWithOptions((ProjectLocationFormModel)model, x => x.IncludeProperties(propertyName)));
                if (result.IsValid)
                    return Array.Empty<string>();
                return result.Errors.Select(e => e.ErrorMessage);
            };
        }

        /// <summary>
        /// Keys use the entity names Line1 and Line2 rather than AddressLine1 and AddressLine2, and
        /// only the six address strings are compared.
        /// </summary>
        public static List<PDRPChangedProperty> GetChangerHistory(string formName, ProjectLocationFormModel newModel, Zaldetor.Model.Projects.PIN.ProjectLocation oldModel)
        {
            var changedPropertiesList = new List<PDRPChangedProperty>();

            ChangeHistoryCommon.GetChangedProperty(changedPropertiesList, newModel.AddressLine1, oldModel.Line1, formName + ".Line1");
            ChangeHistoryCommon.GetChangedProperty(changedPropertiesList, newModel.AddressLine2, oldModel.Line2, formName + ".Line2");
            ChangeHistoryCommon.GetChangedProperty(changedPropertiesList, newModel.City, oldModel.City, formName + ".City");
            ChangeHistoryCommon.GetChangedProperty(changedPropertiesList, newModel.State, oldModel.State, formName + ".State");
            ChangeHistoryCommon.GetChangedProperty(changedPropertiesList, newModel.Country, oldModel.Country, formName + ".Country");
            ChangeHistoryCommon.GetChangedProperty(changedPropertiesList, newModel.PostalCode, oldModel.PostalCode, formName + ".PostalCode");

            return changedPropertiesList;
        }
    }
}
