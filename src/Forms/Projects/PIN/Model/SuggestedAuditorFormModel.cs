/*
 * Holds a suggested auditor's id, name, email and phone for editing, and converts to and from the
 * stored SuggestedAuditor. The validator requires an id and a name only when IsKnown is set. Email
 * and phone are never validated here.
 */
using Zaldetor.Model.Models.Projects.PDRP;
using FluentValidation;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Zaldetor.Web.UI.Commons.Client.Forms.Projects.PIN.Model
{
    public class SuggestedAuditorFormModel
    {
        /// <summary>
        /// IsKnown is neither read from the stored entity nor written back to it, so a model built
        /// from storage starts with it false.
        /// </summary>
        public bool IsKnown;
        public string AuditorId = "";
        public string AuditorName = "";
        public string AuditorEmail = "";
        public string AuditorPhone = "";

        public SuggestedAuditorFormModel() { }

        /// <summary>
        /// Null stored fields become empty strings, so form fields never hold null after loading.
        /// </summary>
        public SuggestedAuditorFormModel(SuggestedAuditor auditor)
        {
            AuditorId = auditor.AuditorId ?? "";
            AuditorName = auditor.AuditorName ?? "";
            AuditorEmail = auditor.AuditorEmail ?? "";
            AuditorPhone = auditor.AuditorPhone ?? "";
        }

        /// <summary>
        /// Copies the four fields as they stand, so blank fields are stored as empty strings rather
        /// than null.
        /// </summary>
        public SuggestedAuditor ToDbEntity()
        {
            return new SuggestedAuditor()
            {
                AuditorId = AuditorId,
                AuditorName = AuditorName,
                AuditorEmail = AuditorEmail,
                AuditorPhone = AuditorPhone
            };
        }

        public class SuggestedAuditorFluentValidator : AbstractValidator<SuggestedAuditorFormModel>
        {
            public SuggestedAuditorFluentValidator()
            {
                // The When condition covers the NotEmpty rule above it. With IsKnown false, an
                // empty id passes.
                RuleFor(x => x.AuditorId)
                    .NotEmpty().WithMessage("Auditor id is required.")
                    .When(x => x.IsKnown);

                RuleFor(x => x.AuditorName)
                    .NotEmpty().WithMessage("Auditor name is required.")
                    .When(x => x.IsKnown);
            }

            /// <summary>
            /// Validates only the named property of a model cast to SuggestedAuditorFormModel. It
            /// yields the error messages, or an empty array when the property is valid.
            /// </summary>
            public Func<object, string, Task<IEnumerable<string>>> ValidateValue => async (model, propertyName) =>
            {
                var result = await ValidateAsync(ValidationContext<SuggestedAuditorFormModel>.CreateWithOptions((SuggestedAuditorFormModel)model, x => x.IncludeProperties(propertyName)));
                if (result.IsValid)
                    return Array.Empty<string>();
                return result.Errors.Select(e => e.ErrorMessage);
            };
        }
    }
}
