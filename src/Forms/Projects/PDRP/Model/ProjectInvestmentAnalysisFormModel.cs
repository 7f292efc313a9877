/*
 * Maps the investment analysis section between its stored entity and a form holding six fixed
 * free-text questions. Initialize always creates those questions, and the entity constructor fills
 * each Response by matching the exact question text. ToDbEntity writes Question and Response back
 * in list order, together with UpdatedAt. GetChangerHistory records Response changes per question
 * for the change history, and the nested validator applies FormQuestionFormModel's question
 * validator to every entry.
 */
using Zaldetor.Model.Projects.PDRP;
using Zaldetor.Model.Projects.PIN;
using Zaldetor.Web.UI.Commons.Client.Forms.Projects.ChangeHistory;
using FluentValidation;
using System.Linq.Expressions;

namespace Zaldetor.Web.UI.Commons.Client.Forms.Projects.PDRP.Model
{
	public class ProjectInvestmentAnalysisFormModel
    {
        public List<FormQuestionFormModel> Questions { get; set; } = new List<FormQuestionFormModel>();
        public long UpdatedAt { get; set; }

        /// <summary>
        /// The parameterless constructor also calls Initialize, so a new form shows all six
        /// questions with no responses.
        /// </summary>
        public ProjectInvestmentAnalysisFormModel() { Initialize(); }
        public ProjectInvestmentAnalysisFormModel(ProjectInvestmentAnalysis projectInvestmentAnalysis)
        {
            Initialize();

            // Matching is by exact question text, so editing a string in Initialize leaves the
            // stored response for that question unloaded. Stored questions whose text is not in
            // the list are dropped.
            foreach (var formQuestion in Questions)
            {
                var dbQuestion = projectInvestmentAnalysis.Questions.Find(q => q.Question == formQuestion.Question);
                if (dbQuestion != null)
                {
                    formQuestion.Response = dbQuestion.Response;
                }
            }

            // UpdatedAt travels through a CommonProjectInterestNoteEntity cast here and in
            // ToDbEntity, carrying the loaded value into the saved entity.
            UpdatedAt = ((CommonProjectInterestNoteEntity)projectInvestmentAnalysis).UpdatedAt;
        }

        public ProjectInvestmentAnalysis ToDbEntity()
        {
            var k = new ProjectInvestmentAnalysis();
            k.Questions = Questions.ConvertAll<FormQuestion>(g =>
            {
                return new FormQuestion
                {
                    Question = g.Question,
                    Response = g.Response
                };
            });

            ((CommonProjectInterestNoteEntity)k).UpdatedAt = UpdatedAt;
            return k;
        }

        private void Initialize()
        {
            // The order here sets the saved order and the index in change-history paths; for
            // example, the carbon-tax question is index 5.
            Questions = new List<FormQuestionFormModel>
            {
                 new FormQuestionFormModel{Question = "The ZALDETOR Program provides you with a new source of income. How will the additional revenue benefit your operations?" },
                 new FormQuestionFormModel{Question = "The ZALDETOR program offers the opportunity to increase farm/ranch profitability (i.e., through increased production). How might you be able to increase profitability within your operations?" },
                 new FormQuestionFormModel{Question = "Changes in practice may allow you to reduce your input costs (i.e., reduce or eliminate the use of synthetic fertilizers). If so, how does this appear to you?" },
                 new FormQuestionFormModel{Question = "Do you currently participate in any other carbon or greenhouse gas reduction programs?" },
                 new FormQuestionFormModel{Question = "Are you aware of any regulatory incentives, public sector awards, or financial investments? What programs are you currently subscribing to?" },
                 new FormQuestionFormModel{Question = "Are you impacted by any carbon taxes, or carbon initiatives that you are aware of?" },
            };
        }

        public static List<PDRPChangedProperty> GetChangerHistory(string formName, ProjectInvestmentAnalysisFormModel newModel, ProjectInvestmentAnalysis oldModel)
        {
            var changes = new List<PDRPChangedProperty>();
            var answerIndex = 0;
            foreach (var newQuestion in newModel.Questions)
            {
                // When no stored question has the same text, nothing is recorded for it. The index
                // still advances, so later questions keep their list positions.
                var oldQuestion = oldModel.Questions.Where(q => q.Question == newQuestion.Question).FirstOrDefault();
                if (oldQuestion != null)
                {
                    // Path example: the third entry with formName "Investment" gives
                    // "Investment.Questions[2].Response".
                    ChangeHistoryCommon.GetChangedProperty(changes, newQuestion.Response, oldQuestion.Response, $"{formName}.Questions[{answerIndex}].Response");
                }

                answerIndex++;
            }
            return changes;
        }

        public class ProjectInvestmentAnalysisFluentValidator : AbstractValidator<ProjectInvestmentAnalysisFormModel>
        {
            public ProjectInvestmentAnalysisFluentValidator()
            {
                // Each of the six entries is checked by
                // ProjectInvestmentAnalysisFormQuestionFluentValidator; the section adds no rules
                // of its own.
                RuleForEach(x => x.Questions).SetValidator(new FormQuestionFormModel.ProjectInvestmentAnalysisFormQuestionFluentValidator());
            }

            public Func<object, string, Task<IEnumerable<string>>> ValidateValue
            {
                get
                {
                    return async (model, propertyName) =>
                    {
                        // Runs only propertyName's rules on the cast model and returns their
                        // messages, or an empty array when none fail.
                        var result = await ValidateAsync(
                            ValidationContext<ProjectInvestmentAnalysisFormModel>.CreateWithOptions((ProjectInvestmentAnalysisFormModel)model, x => x.IncludeProperties(propertyName)));
                        if (result.IsValid)
                            return Array.Empty<string>();
                        return result.Errors.Select(e => e.ErrorMessage);
                    };
                }
            }
        }
    }
}
