/*
 * Represents one monitoring practice question whose Included answer is stored as an int. The
 * constructors and ToDbEntity copy Id, Practice and Included to and from
 * ProjectGhgSsrForMonitoringQuestion. The nested validator, which the parent form's validator also
 * runs on every entry, accepts only 0 or 1.
 */
using Zaldetor.CosmosDB.Extensions;
using Zaldetor.Model.Projects.PDRP;
using FluentValidation;
using System.Linq.Expressions;

namespace Zaldetor.Web.UI.Commons.Client.Forms.Projects.PDRP.Model
{
    public class ProjectGhgSsrForMonitoringQuestionFormModel
    {
        public string? Id { get; set; }
        public string? Practice { get; set; }
        /// <summary>
        /// Defaults to 2, a value outside the accepted 0 and 1, so a question that has not been
        /// answered fails validation.
        /// </summary>
        public int Included { get; set; } = 2;

        public ProjectGhgSsrForMonitoringQuestionFormModel()
        {
        }

        public ProjectGhgSsrForMonitoringQuestionFormModel(ProjectGhgSsrForMonitoringQuestion formQuestion)
        {
            Id = formQuestion.Id;
            Practice = formQuestion.Practice;
            Included = formQuestion.Included;
        }

        public ProjectGhgSsrForMonitoringQuestion ToDbEntity()
        {
            return new ProjectGhgSsrForMonitoringQuestion
            {
                Id = Id,
                Practice = Practice,
                Included = Included,
            };
        }

        public class ProjectGhgSsrForMonitoringQuestionFluentValidator : AbstractValidator<ProjectGhgSsrForMonitoringQuestionFormModel>
        {
            public ProjectGhgSsrForMonitoringQuestionFluentValidator()
            {
                // The error names the practice. A Transport question left at 2 yields a message
                // built from "Transport" via UppercaseFirstChar, followed by " is required."
                RuleFor(x => x.Included).Must(x => x.Equals(0) || x.Equals(1)).WithMessage(x => $"{x.Practice.UppercaseFirstChar()} is required.");
            }

            /// <summary>
            /// Works like the other form validators' delegates: it casts the model, runs only
            /// propertyName's rules, and returns the messages or an empty array.
            /// </summary>
            public Func<object, string, Task<IEnumerable<string>>> ValidateValue
            {
                get
                {
                    return async (model, propertyName) =>
                    {
                        var result = await ValidateAsync(
                            ValidationContext<ProjectGhgSsrForMonitoringQuestionFormModel>.CreateWithOptions((ProjectGhgSsrForMonitoringQuestionFormModel)model, x => x.IncludeProperties(propertyName)));
                        if (result.IsValid)
                            return Array.Empty<string>();
                        return result.Errors.Select(e => e.ErrorMessage);
                    };
                }
            }
        }
    }
}
