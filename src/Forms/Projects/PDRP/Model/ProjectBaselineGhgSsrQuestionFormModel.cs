/*
 * Holds one baseline GHG SSR question as an editable form. The entity constructor copies Id,
 * Description, Justification and Included from a ProjectBaselineGhgSsrQuestion, and ToDbEntity
 * copies the same four into a new entity. The nested FluentValidation validator checks Description
 * and, in some cases, Justification. Immutable is read only by that validator, so it is neither
 * loaded from nor saved to the entity and stays false unless the caller sets it.
 */
using Zaldetor.Model.Projects.PDRP;
using FluentValidation;
using System.Linq.Expressions;

namespace Zaldetor.Web.UI.Commons.Client.Forms.Projects.PDRP.Model
{
	public class ProjectBaselineGhgSsrQuestionFormModel
    {
        public int Id { get; set; }
        public string? Description { get; set; }
        public string? Justification { get; set; }
        public bool Included { get; set; }
        public bool Immutable { get; set; }

        public ProjectBaselineGhgSsrQuestionFormModel()
        {
        }

        public ProjectBaselineGhgSsrQuestionFormModel(ProjectBaselineGhgSsrQuestion projectBaselineGhgSsrQuestion)
        {
            Id = projectBaselineGhgSsrQuestion.Id;
            Description = projectBaselineGhgSsrQuestion.Description;
            Justification = projectBaselineGhgSsrQuestion.Justification;
            Included = projectBaselineGhgSsrQuestion.Included;
        }

        public ProjectBaselineGhgSsrQuestion ToDbEntity()
        {
            return new ProjectBaselineGhgSsrQuestion
            {
                Id = Id,
                Description = Description,
                Justification = Justification,
                Included = Included
            };
        }

        public class ProjectBaselineGhgSsrQuestionFluentValidator : AbstractValidator<ProjectBaselineGhgSsrQuestionFormModel>
        {
            public ProjectBaselineGhgSsrQuestionFluentValidator()
            {
                RuleFor(x => x.Description)
                    .NotEmpty().WithMessage("Description is required.")
                    .Matches("^[a-zA-Z \\d\\n\\r\\s\\p{P}]+$").WithMessage("Description can contain only Latin characters, numbers, punctuation, and spaces.")
                    .Length(2, 2000).WithMessage("Description must contain at least 2 characters and a maximum of 2000 characters.");

                // Justification is checked only for an excluded, editable question. With Included
                // false and Immutable false, an empty Justification fails with the required
                // message. If Included or Immutable is true, all three rules are skipped.
                When(x => !x.Included && !x.Immutable, () =>
                {
                    RuleFor(x => x.Justification)
                        .NotEmpty().WithMessage("Justification is required.")
                        .Matches("^[a-zA-Z \\d\\n\\r\\s\\p{P}]+$").WithMessage("Justification can contain only Latin characters, numbers, punctuation, and spaces.")
                        .Length(2, 2000).WithMessage("Justification must contain at least 2 characters and a maximum of 2000 characters.");
                });
            }

            public Func<object, string, Task<IEnumerable<string>>> ValidateValue
            {
                get
                {
                    // Returns a per-field validator. The object is cast to the form model, and a
                    // different type throws InvalidCastException. Only the rules for propertyName
                    // run, and the result is an empty array when valid or the error messages
                    // otherwise.
                    return async (model, propertyName) =>
                    {
                        var result = await ValidateAsync(
                            ValidationContext<ProjectBaselineGhgSsrQuestionFormModel>.CreateWithOptions((ProjectBaselineGhgSsrQuestionFormModel)model, x => x.IncludeProperties(propertyName)));
                        if (result.IsValid)
                            return Array.Empty<string>();
                        return result.Errors.Select(e => e.ErrorMessage);
                    };
                }
            }
        }
    }
}
