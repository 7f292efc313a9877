/*
 * Adds a FluentValidation rule that passes only non-empty strings matching a basic email pattern,
 * failing with one fixed message.
 */
using System.Text.RegularExpressions;
using FluentValidation;

namespace Zaldetor.Web.UI.Commons.Client.Extensions
{
    public static class ValidatorExtensions
    {
        public static IRuleBuilderOptions<T, TElement>
            EmailValidation<T, TElement>(this IRuleBuilder<T, TElement> ruleBuilder)
        {
            return ruleBuilder.Must(rootObject =>
            {
                // Null and non-string values fail here instead of throwing.
                if (rootObject is not string email)
                    return false;
                if (string.IsNullOrEmpty(email))
                    return false;
                const string regex = @"^[\w-\.]+@([\w-]+\.)+[\w-]{2,}$";
                return Regex.Match(email, regex).Success;
            }).WithMessage("Must be a valid email address.");
        }
    }
}
