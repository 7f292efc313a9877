/*
 * Maps the GHG SSR for monitoring section between its stored entity and a form with a fixed list
 * of twelve practice questions. Initialize always builds that list first. The entity constructor
 * then overlays the stored Justification, UpdatedAt and each stored question's Included value,
 * matched by Id. ToDbEntity writes the list back in its own order. GetChangerHistory compares a
 * submitted form with the stored entity question by question, and the nested validator applies the
 * per-question rule to every entry plus a length limit on Justification.
 */
using Zaldetor.Model.Projects.PDRP;
using Zaldetor.Model.Projects.PIN;
using Zaldetor.Web.UI.Commons.Client.Forms.Projects.ChangeHistory;
using FluentValidation;
using System.Linq.Expressions;

namespace Zaldetor.Web.UI.Commons.Client.Forms.Projects.PDRP.Model {

    public class ProjectGhgSsrForMonitoringFormModel
    {
        public string? Justification { get; set; }
        public List<ProjectGhgSsrForMonitoringQuestionFormModel> Questions { get; set; } = new List<ProjectGhgSsrForMonitoringQuestionFormModel>();
        public long UpdatedAt { get; set; }

        public ProjectGhgSsrForMonitoringFormModel() { Initialize(); }
        public ProjectGhgSsrForMonitoringFormModel(ProjectGhgSsrForMonitoring projectGhgSsrForMonitoring)
        {
            Initialize();

            // A null stored Justification becomes an empty string, so the form field never starts
            // as null.
            Justification = projectGhgSsrForMonitoring.Justification ?? string.Empty;

            // Only the twelve fixed questions survive: a stored question whose Id is not in the
            // list is dropped. A list entry with no stored match keeps the default Included of 2,
            // which the question validator rejects until it is answered.
            foreach (var formQuestion in Questions)
            {
                var dbQuestion = projectGhgSsrForMonitoring.Questions.Find(q => q.Id == formQuestion.Id);
                if (dbQuestion != null)
                {
                    formQuestion.Included = dbQuestion.Included;
                }
            }

            // UpdatedAt is read through a CommonProjectInterestNoteEntity cast and written back
            // the same way in ToDbEntity, so the loaded value is carried into the saved entity.
            UpdatedAt = ((CommonProjectInterestNoteEntity)projectGhgSsrForMonitoring).UpdatedAt;
        }

        public ProjectGhgSsrForMonitoring ToDbEntity()
        {
            var k = new ProjectGhgSsrForMonitoring
            {
                Justification = Justification,
            };

            k.Questions = Questions.ConvertAll<ProjectGhgSsrForMonitoringQuestion>(g =>
            {
                return new ProjectGhgSsrForMonitoringQuestion
                {
                    Practice = g.Practice,
                    Included = g.Included,
                    Id = g.Id,
                };
            });

            ((CommonProjectInterestNoteEntity)k).UpdatedAt = UpdatedAt;
            return k;
        }

        private void Initialize()
        {
            // List order fixes both the order of the saved questions and the index used in
            // change-history paths. ss12 sits before ss11, so Feed production is index 10 and
            // Manure management is index 11.
            Questions = new List<ProjectGhgSsrForMonitoringQuestionFormModel>
            {
                 new ProjectGhgSsrForMonitoringQuestionFormModel{Id = "ss1", Practice = "Crop planting and harvesting" },
                 new ProjectGhgSsrForMonitoringQuestionFormModel{Id = "ss2", Practice = "Crop residue management" },
                 new ProjectGhgSsrForMonitoringQuestionFormModel{Id = "ss3", Practice = "Fertiliser application" },
                 new ProjectGhgSsrForMonitoringQuestionFormModel{Id = "ss4", Practice = "Crop protection inputs" },
                 new ProjectGhgSsrForMonitoringQuestionFormModel{Id = "ss5", Practice = "Fuel and energy" },
                 new ProjectGhgSsrForMonitoringQuestionFormModel{Id = "ss6", Practice = "Transport" },
                 new ProjectGhgSsrForMonitoringQuestionFormModel{Id = "ss7", Practice = "Farm practices" },
                 new ProjectGhgSsrForMonitoringQuestionFormModel{Id = "ss8", Practice = "Water management/irrigation" },
                 new ProjectGhgSsrForMonitoringQuestionFormModel{Id = "ss9", Practice = "Livestock production" },
                 new ProjectGhgSsrForMonitoringQuestionFormModel{Id = "ss10", Practice = "Grazing" },
                 new ProjectGhgSsrForMonitoringQuestionFormModel{Id = "ss12", Practice = "Feed production" },
                 new ProjectGhgSsrForMonitoringQuestionFormModel{Id = "ss11", Practice = "Manure management" },
            };
        }

        public static List<PDRPChangedProperty> GetChangerHistory(string formName, ProjectGhgSsrForMonitoringFormModel newModel, ProjectGhgSsrForMonitoring oldModel)
        {
            var changes = new List<PDRPChangedProperty>();
            var questionIndex = 0;
            foreach (var newQuestion in newModel.Questions)
            {
                // Old questions are matched by Practice text, not by Id. When none matches,
                // oldQuestion?.Included is null, and GetChangedPropertyForIntBool receives that
                // null as the old value.
                var oldQuestion = oldModel.Questions.Find(lu => lu.Practice == newQuestion.Practice);
                // The path uses the position in the new list; for example, formName "Ssr" and the
                // eleventh entry give "Ssr.Questions[10].Included".
                ChangeHistoryCommon.GetChangedPropertyForIntBool(changes, newQuestion?.Included, oldQuestion?.Included, $"{formName}.Questions[{questionIndex}].Included");
                questionIndex++;
            }
            return changes;
        }

        public class ProjectGhgSsrForMonitoringFluentValidator : AbstractValidator<ProjectGhgSsrForMonitoringFormModel>
        {
            public ProjectGhgSsrForMonitoringFluentValidator()
            {
                RuleForEach(x => x.Questions).SetValidator(new ProjectGhgSsrForMonitoringQuestionFormModel.ProjectGhgSsrForMonitoringQuestionFluentValidator());
                // Justification may be empty; only lengths above 1000 characters produce an error.
                RuleFor(x => x.Justification)
                    .Length(0, 1000).WithMessage("Justification must contain a maximum of 1000 characters.");
            }

            public Func<object, string, Task<IEnumerable<string>>> ValidateValue
            {
                get
                {
                    return async (model, propertyName) =>
                    {
                        var result = await ValidateAsync(
                            ValidationContext<ProjectGhgSsrForMonitoringFormModel>.CreateWithOptions((ProjectGhgSsrForMonitoringFormModel)model, x => x.IncludeProperties(propertyName)));
                        if (result.IsValid)
                            return Array.Empty<string>();
                        return result.Errors.Select(e => e.ErrorMessage);
                    };
                }
            }
        }
    }
}
