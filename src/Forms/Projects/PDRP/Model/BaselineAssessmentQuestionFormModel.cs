/*
 * Holds an editable copy of a baseline assessment question for a form: the constructor copies all
 * five fields from the entity, and ToDbEntity copies them back into a new entity. The nested
 * validator checks only BaselineScenario and AlternativeScenario. ValidateValue wraps it so that
 * one property can be validated at a time, returning plain error strings.
 */
using Zaldetor.Model.Projects.PDRP;
using FluentValidation;

namespace Zaldetor.Web.UI.Commons.Client.Forms.Projects.PDRP.Model;

public class BaselineAssessmentQuestionFormModel
{
    public string Barrier { get; set; }
    public string? BaselineScenario { get; set; }
    public string? BaselineScenarioDefault { get; set; }
    public string? AlternativeScenario { get; set; }
    public string? AlternativeScenarioDefault { get; set; }

    public BaselineAssessmentQuestionFormModel() { }
    /// <summary>
    /// Copies every field as is; the parameterless constructor instead leaves all five null.
    /// </summary>
    public BaselineAssessmentQuestionFormModel(BaselineAssessmentQuestion paselineAssessmentQuestion)
    {
        Barrier = paselineAssessmentQuestion.Barrier;
        BaselineScenario = paselineAssessmentQuestion.BaselineScenario;
        BaselineScenarioDefault = paselineAssessmentQuestion.BaselineScenarioDefault;
        AlternativeScenario = paselineAssessmentQuestion.AlternativeScenario;
        AlternativeScenarioDefault = paselineAssessmentQuestion.AlternativeScenarioDefault;
    }

    /// <summary>
    /// Builds a fresh entity on each call, so later edits to this model do not reach an entity
    /// already returned.
    /// </summary>
    public BaselineAssessmentQuestion ToDbEntity()
    {
        return new BaselineAssessmentQuestion
        {
            Barrier = Barrier,
            BaselineScenario = BaselineScenario,
            BaselineScenarioDefault = BaselineScenarioDefault,
            AlternativeScenario = AlternativeScenario,
            AlternativeScenarioDefault = AlternativeScenarioDefault
        };
    }
    public class BaselineAssessmentQuestionFluentValidator : AbstractValidator<BaselineAssessmentQuestionFormModel>
    {
        public BaselineAssessmentQuestionFluentValidator()
        {
            // Under FluentValidation's default cascade all three checks run, so "a" passes
            // NotEmpty and Matches but fails Length. The pattern admits ASCII letters, digits,
            // whitespace and Unicode punctuation only, so symbols such as "+" or "$" fail it.
            RuleFor(x => x.BaselineScenario)
                .NotEmpty()
                .WithMessage("Baseline scenario is required.")
                .Matches(@"^[a-zA-Z \d\n\r\s\p{P}]+$")
                .WithMessage("Baseline scenario can contain only Latin characters, numbers, punctuation, and spaces.")
                .Length(2,1000)
                .WithMessage("Baseline scenario must contain at least 2 characters and a maximum of 1000 characters.");

            RuleFor(x => x.AlternativeScenario)
                .NotEmpty()
                .WithMessage("Alternative scenario is required.")
                .Matches(@"^[a-zA-Z \d\n\r\s\p{P}]+$")
                .WithMessage("Alternative scenario can contain only Latin characters, numbers, punctuation, and spaces.")
                .Length(2,1000)
                .WithMessage("Alternative scenario must contain at least 2 characters and a maximum of 1000 characters.");
        }

        /// <summary>
        /// Casts the model, so any other type throws. IncludeProperties limits the run to the rules
        /// for propertyName, and a valid result yields an empty array.
        /// </summary>
        public Func<object, string, Task<IEnumerable<string>>> ValidateValue => async (model, propertyName) =>
        {
            var result = await ValidateAsync(ValidationContext<BaselineAssessmentQuestionFormModel>.CreateWithOptions((BaselineAssessmentQuestionFormModel)model, x => x.IncludeProperties(propertyName)));
            if (result.IsValid)
                return Array.Empty<string>();
            return result.Errors.Select(e => e.ErrorMessage);
        };
    }
}
