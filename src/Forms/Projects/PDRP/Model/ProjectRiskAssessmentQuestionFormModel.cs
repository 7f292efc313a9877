/*
 * Represents one risk question in the form: a fixed Risk title, two editable texts and their
 * preset default texts. It converts to and from the entity question one field at a time. Its
 * nested validator checks only the two editable texts, and ValidateValue runs those rules for a
 * single named property.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Zaldetor.Model.Projects.PDRP;
using FluentValidation;
using FluentValidation.Results;

namespace Zaldetor.Web.UI.Commons.Client.Forms.Projects.PDRP.Model
{
    public class ProjectRiskAssessmentQuestionFormModel
    {
        public string Risk { get; set; }
 
        /// <summary>
        /// The text the user edits. The mapping constructor of the assessment form model pre-fills
        /// it from RiskDescriptionDefault when a section has no stored questions; otherwise it is
        /// null or holds the stored value.
        /// </summary>
        public string RiskDescription { get; set; }
 
        /// <summary>
        /// The preset text. It travels unchanged through both conversions, and change history never
        /// compares it.
        /// </summary>
        public string RiskDescriptionDefault { get; set; }
 
        public string RiskMitigationMeasure { get; set; }
 
        public string RiskMitigationMeasureDefault { get; set; }
        
        public ProjectRiskAssessmentQuestionFormModel()
        {

        }

        /// <summary>
        /// Copies all five fields straight across, keeping nulls, with no fallback to the defaults.
        /// </summary>
        public ProjectRiskAssessmentQuestionFormModel(Zaldetor.Model.Projects.PDRP.ProjectRiskAssessmentQuestion projectRiskAssessmentQuestion)
        {
            Risk = projectRiskAssessmentQuestion.Risk;
            RiskDescription = projectRiskAssessmentQuestion.RiskDescription;
            RiskDescriptionDefault = projectRiskAssessmentQuestion.RiskDescriptionDefault;
            RiskMitigationMeasure = projectRiskAssessmentQuestion.RiskMitigationMeasure;
            RiskMitigationMeasureDefault = projectRiskAssessmentQuestion.RiskMitigationMeasureDefault;
        }
        
        /// <summary>
        /// Builds a new entity question from the same five fields that the constructor above reads.
        /// </summary>
        public Zaldetor.Model.Projects.PDRP.ProjectRiskAssessmentQuestion ToDbEntity()
        {
            return new Zaldetor.Model.Projects.PDRP.ProjectRiskAssessmentQuestion
            {
                Risk = Risk,
                RiskDescription = RiskDescription,
                RiskDescriptionDefault = RiskDescriptionDefault,
                RiskMitigationMeasure = RiskMitigationMeasure,
                RiskMitigationMeasureDefault = RiskMitigationMeasureDefault
            };
        }

        public class ProjectRiskAssessmentQuestionFluentValidator : AbstractValidator<ProjectRiskAssessmentQuestionFormModel>
        {
            public ProjectRiskAssessmentQuestionFluentValidator()
            {
                // Each text must be non-empty, made up only of ASCII letters, digits, whitespace
                // (\s also covers \n and \r) and Unicode punctuation (\p{P}), and between 2 and
                // 2000 characters long. For example, an accented letter or a symbol such as "+"
                // fails the pattern, because "+" is a math symbol and not punctuation. Each rule
                // has its own message, so one value can produce several messages.
                RuleFor(x => x.RiskDescription)
                    .NotEmpty()
                    .WithMessage("Risk description is required.")
                    .Matches("^[a-zA-Z \\d\\n\\r\\s\\p{P}]+$")
                    .WithMessage("Risk description can contain only Latin characters, numbers, punctuation, and spaces.")
                    .Length(2, 2000)
                    .WithMessage("Risk description must contain at least 2 characters and a maximum of 2000 characters.");
                RuleFor(x => x.RiskMitigationMeasure)
                    .NotEmpty()
                    .WithMessage("Risk mitigation measure is required.")
                    .Matches("^[a-zA-Z \\d\\n\\r\\s\\p{P}]+$")
                    .WithMessage("Risk mitigation measure can contain only Latin characters, numbers, punctuation, and spaces.")
                    .Length(2, 2000)
                    .WithMessage("Risk mitigation measure must contain at least 2 characters and a maximum of 2000 characters.");
            }
        
            /// <summary>
            /// Same single-property adapter as the assessment validator's ValidateValue.
            /// propertyName selects which of the two text rules runs, and a model that is not a
            /// ProjectRiskAssessmentQuestionFormModel makes the cast throw.
            /// </summary>
            public Func<object, string, Task<IEnumerable<string>>> ValidateValue => async (model, propertyName) =>
            {
                var result = await ValidateAsync(ValidationContext<ProjectRiskAssessmentQuestionFormModel>
                    .CreateWithOptions((ProjectRiskAssessmentQuestionFormModel)model, x => x.IncludeProperties(propertyName)));
                if (result.IsValid)
                    return Array.Empty<string>();
                return result.Errors.Select(e => e.ErrorMessage);
            };
        }
    }
}
