/*
 * Holds a titled group of GHG SSR baseline questions and maps it to and from
 * ProjectBaselineGhgSsrBaseQuestion. Each nested question converts itself through its own form
 * model. The nested validator checks every question and offers a per-property callback that
 * returns error messages.
 */
using Zaldetor.Model.Projects.PDRP;
using FluentValidation;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;


namespace Zaldetor.Web.UI.Commons.Client.Forms.Projects.PDRP.Model;

public class ProjectBaselineGhgSsrBaseQuestionFormModel
{
    public string Title { get; set; } = null!;

    /// <summary>
    /// Starts as an empty list, so a form made with the parameterless constructor can have
    /// questions added without a null check.
    /// </summary>
    public List<ProjectBaselineGhgSsrQuestionFormModel> Questions { get; set; } = new List<ProjectBaselineGhgSsrQuestionFormModel>();

    public ProjectBaselineGhgSsrBaseQuestionFormModel()
    { }

    public ProjectBaselineGhgSsrBaseQuestionFormModel(ProjectBaselineGhgSsrBaseQuestion projectBaselineGhgSsrQuestion)
    {
        Title = projectBaselineGhgSsrQuestion.Title;
        // Each stored question is wrapped in its own form model, and the results are collected
        // into a new list.
        Questions = projectBaselineGhgSsrQuestion.Questions.Select(x => new ProjectBaselineGhgSsrQuestionFormModel(x)).ToList();
    }

    /// <summary>
    /// The group is built from the Title and from each question's own ToDbEntity output.
    /// </summary>
    public ProjectBaselineGhgSsrBaseQuestion ToDbEntity()
    {
        return new ProjectBaselineGhgSsrBaseQuestion
        {
            Title = Title,
            Questions = Questions.Select(x => x.ToDbEntity()).ToList()
        };
    }

    public class ProjectBaselineGhgSsrBaseQuestionFluentValidator : AbstractValidator<ProjectBaselineGhgSsrBaseQuestionFormModel>
    {
        public ProjectBaselineGhgSsrBaseQuestionFluentValidator()
        {
            // Each question is checked by the question validator.
            RuleForEach(x => x.Questions).SetValidator(new ProjectBaselineGhgSsrQuestionFormModel.ProjectBaselineGhgSsrQuestionFluentValidator());
        }

        public Func<object, string, Task<IEnumerable<string>>> ValidateValue => async (model, propertyName) =>
        {
            // Casts to this form model, which throws for any other type, and runs only the rules
            // for propertyName. It returns an empty array when valid, otherwise the error
            // messages.
            var result = await ValidateAsync(ValidationContext<ProjectBaselineGhgSsrBaseQuestionFormModel>.CreateWithOptions((ProjectBaselineGhgSsrBaseQuestionFormModel)model, x => x.IncludeProperties(propertyName)));
            if (result.IsValid)
            {
                return Array.Empty<string>();
            }

            return result.Errors.Select(e => e.ErrorMessage);
        };
    }
}
