/*
 * Describes a selectable option that carries free-text input. Its validator checks that input only
 * while the option is selected, and ValidateValue lets a form check one property at a time.
 */
using FluentValidation;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Zaldetor.Web.UI.Commons.Client.Forms.Projects.PIN.Model
{
    public class SelectModel
    {
        public string Code { get; set; }
        public string Content { get; set; }
        public string Input { get; set; }
        public bool IsSelected { get; set; }
        public string Type { get; set; }

        public SelectModel() { }

        public class SelectModelValidator : AbstractValidator<SelectModel>
        {
            public SelectModelValidator()
            {
                // When IsSelected is false, no rule applies, so Input may be empty or hold any
                // text.
                When(
                    x => x.IsSelected,
                    () =>
                    {
                        // The pattern allows Latin letters, digits, spaces, line breaks,
                        // whitespace and Unicode punctuation. For example, "abc" passes NotEmpty
                        // and the pattern but fails Length because it has fewer than 5 characters.
                        RuleFor(x => x.Input)
                            .NotEmpty().WithMessage("Input is required.")
                            .Matches(@"^[a-zA-Z \d\n\r\s\p{P}]+$").WithMessage("Practices description should only contain Latin characters, numbers, punctuation, and spaces.")
                            .Length(5, 500).WithMessage("Input should contain at least 5 characters and a maximum of 500 characters.");
                    });
            }

            /// <summary>
            /// The model is cast to SelectModel, so any other type throws. It returns no messages
            /// when the named property is valid.
            /// </summary>
            public Func<object, string, Task<IEnumerable<string>>> ValidateValue => async (model, propertyName) =>
            {
                var result = await ValidateAsync(ValidationContext<SelectModel>.CreateWithOptions((SelectModel)model, x => x.IncludeProperties(propertyName)));
                if (result.IsValid)
                    return Array.Empty<string>();
                return result.Errors.Select(e => e.ErrorMessage);
            };
        }
    }
}
