/*
 * Declares the reset-password form's two fields and a FluentValidation validator for them, which
 * can check the whole model or, through ValidateValue, one named field at a time.
 */
using Zaldetor.Web.UI.Commons.Client.Extensions;
using FluentValidation;

namespace Zaldetor.Web.UI.Commons.Client.Forms.SignIn.Model;

public class ResetPasswordFormModel
{
	public string Email {get; set;}
	public string Username {get; set;}

    public class ResetPasswordFluentValidator : AbstractValidator<ResetPasswordFormModel>
    {
        public ResetPasswordFluentValidator()
        {
            RuleFor(x => x.Email)
                .NotEmpty()
                .WithMessage("Email address is required.")
                .EmailValidation();
            RuleFor(x => x.Username)
                .NotEmpty()
                .WithMessage("Username is required.")
                .Matches("^[\\w-\\.]+@corp\\.example$")
                .WithMessage("Not a valid ZALDETOR username.");
        }
        
        /// <summary>
        /// Runs only the rules of the named property against the model cast to
        /// ResetPasswordFormModel, returning an empty sequence when they pass or each failing
        /// rule's message otherwise.
        /// </summary>
        public Func<object, string, Task<IEnumerable<string>>> ValidateValue => async (model, propertyName) =>
        {
            var result = await ValidateAsync(ValidationContext<ResetPasswordFormModel>.CreateWithOptions((ResetPasswordFormModel)model, x => x.IncludeProperties(propertyName)));
            if (result.IsValid)
                return Array.Empty<string>();
            return result.Errors.Select(e => e.ErrorMessage);
        };
    }
}
