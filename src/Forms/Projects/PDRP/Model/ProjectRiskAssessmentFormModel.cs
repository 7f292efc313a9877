/*
 * Holds the editable form state for a project risk assessment and moves it to and from the stored
 * entity. The state is four fixed sections of risk questions plus two numeric fields. The private
 * Initialize seeds every section with preset questions, and the mapping constructor then either
 * replaces a section with the stored questions or keeps the presets, pre-filling the editable text
 * from their defaults. ToDbEntity maps the sections back to entity questions field by field.
 * GetChangerHistory compares a submitted form against the stored entity, one section at a time and
 * by position, and collects change records. The nested validator applies the per-question rules to
 * each section.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Zaldetor.Model.Projects.PIN;
using Zaldetor.Web.UI.Commons.Client.Forms.Projects.ChangeHistory;
using FluentValidation;
using FluentValidation.Results;

namespace Zaldetor.Web.UI.Commons.Client.Forms.Projects.PDRP.Model
{
    /// <summary>
    /// Every section is a list of question form models, and a question's position inside its
    /// section is its identity: change history matches old and new questions by index, not by the
    /// Risk text.
    /// </summary>
    public class ProjectRiskAssessmentFormModel
    {
        /// <summary>
        /// Copied unchanged in the mapping constructor and in ToDbEntity; no validator rule and no
        /// change-history comparison looks at it.
        /// </summary>
        public long BaselineScenario { get; set; }

        /// <summary>
        /// Carried through from the entity and written back by ToDbEntity without being updated
        /// here; change history ignores it.
        /// </summary>
        public long UpdatedAt { get; set; }
        /// <summary>
        /// The empty initializer is always replaced, because both constructors call Initialize, so
        /// a freshly built model never has an empty section unless a caller assigns one.
        /// </summary>
        public List<ProjectRiskAssessmentQuestionFormModel> DataQuality { get; set; } = new List<ProjectRiskAssessmentQuestionFormModel>();
        public List<ProjectRiskAssessmentQuestionFormModel> HumanCondition { get; set; } = new List<ProjectRiskAssessmentQuestionFormModel>();
        public List<ProjectRiskAssessmentQuestionFormModel> ManagementRisk { get; set; } = new List<ProjectRiskAssessmentQuestionFormModel>();
        public List<ProjectRiskAssessmentQuestionFormModel> NaturalCondition { get; set; } = new List<ProjectRiskAssessmentQuestionFormModel>();

        /// <summary>
        /// The preset questions built here carry only Risk and the two default texts, so
        /// RiskDescription and RiskMitigationMeasure stay null and the per-question NotEmpty rules
        /// fail until the user fills them in.
        /// </summary>
        public ProjectRiskAssessmentFormModel()
        {
            Initialize();
        }

        /// <summary>
        /// Each section is handled on its own: a non-empty stored list wins outright and the
        /// presets for that section are dropped, not merged. For example, a stored entity with 0
        /// DataQuality questions and 2 HumanCondition questions yields the 3 preset DataQuality
        /// questions and exactly those 2 HumanCondition questions.
        /// </summary>
        public ProjectRiskAssessmentFormModel(Zaldetor.Model.Projects.PDRP.ProjectRiskAssessment projectRiskAssessment)
        {
            // Must run before the branches below, because every else branch reads the preset list
            // that Initialize has just placed in the property.
            Initialize();
            BaselineScenario = projectRiskAssessment.BaselineScenario;
            // Only Count is checked, so the stored section lists are expected to be non-null.
            if (projectRiskAssessment.DataQuality.Count > 0)
            {
                DataQuality = projectRiskAssessment.DataQuality.ConvertAll(
                    p => new ProjectRiskAssessmentQuestionFormModel(p));
            }
            else
            {
                // The presets pass through an entity question so that the editable fields are set
                // from the default texts. The result goes back through the entity-based
                // constructor, which makes the returned questions look as if they had been stored
                // with the defaults already accepted.
                DataQuality = DataQuality.ConvertAll(g =>
                    new Zaldetor.Model.Projects.PDRP.ProjectRiskAssessmentQuestion
                    {
                        Risk = g.Risk,
                        RiskDescription = g.RiskDescriptionDefault,
                        RiskDescriptionDefault = g.RiskDescriptionDefault,
                        RiskMitigationMeasure = g.RiskMitigationMeasureDefault,
                        RiskMitigationMeasureDefault = g.RiskMitigationMeasureDefault,
                    }).ConvertAll(
                    p => new ProjectRiskAssessmentQuestionFormModel(p));
            }

            if (projectRiskAssessment.HumanCondition.Count > 0)
            {
                HumanCondition = projectRiskAssessment.HumanCondition.ConvertAll(
                    p => new ProjectRiskAssessmentQuestionFormModel(p));
            }
            else
            {
                HumanCondition = HumanCondition.ConvertAll(g =>
                    new Zaldetor.Model.Projects.PDRP.ProjectRiskAssessmentQuestion
                    {
                        Risk = g.Risk,
                        RiskDescription = g.RiskDescriptionDefault,
                        RiskDescriptionDefault = g.RiskDescriptionDefault,
                        RiskMitigationMeasure = g.RiskMitigationMeasureDefault,
                        RiskMitigationMeasureDefault = g.RiskMitigationMeasureDefault,
                    }).ConvertAll(
                    p => new ProjectRiskAssessmentQuestionFormModel(p));
            }

            if (projectRiskAssessment.ManagementRisk.Count > 0)
            {
                ManagementRisk = projectRiskAssessment.ManagementRisk.ConvertAll(
                    p => new ProjectRiskAssessmentQuestionFormModel(p));
            }
            else
            {
                ManagementRisk = ManagementRisk.ConvertAll(g =>
                    new Zaldetor.Model.Projects.PDRP.ProjectRiskAssessmentQuestion
                    {
                        Risk = g.Risk,
                        RiskDescription = g.RiskDescriptionDefault,
                        RiskDescriptionDefault = g.RiskDescriptionDefault,
                        RiskMitigationMeasure = g.RiskMitigationMeasureDefault,
                        RiskMitigationMeasureDefault = g.RiskMitigationMeasureDefault,
                    }).ConvertAll(
                    p => new ProjectRiskAssessmentQuestionFormModel(p));
            }

            if (projectRiskAssessment.NaturalCondition.Count > 0)
            {
                NaturalCondition = projectRiskAssessment.NaturalCondition.ConvertAll(
                    p => new ProjectRiskAssessmentQuestionFormModel(p));
            }
            else
            {
                NaturalCondition = NaturalCondition.ConvertAll(g =>
                    new Zaldetor.Model.Projects.PDRP.ProjectRiskAssessmentQuestion
                    {
                        Risk = g.Risk,
                        RiskDescription = g.RiskDescriptionDefault,
                        RiskDescriptionDefault = g.RiskDescriptionDefault,
                        RiskMitigationMeasure = g.RiskMitigationMeasureDefault,
                        RiskMitigationMeasureDefault = g.RiskMitigationMeasureDefault,
                    }).ConvertAll(
                    p => new ProjectRiskAssessmentQuestionFormModel(p));
            }


            // Set last; nothing in the section handling depends on it.
            UpdatedAt = projectRiskAssessment.UpdatedAt;
        }

        /// <summary>
        /// Builds new entity lists rather than handing over the form's lists, so later edits to the
        /// form's list membership do not alter the returned entity. All five text fields are copied
        /// for each question, the defaults included.
        /// </summary>
        public Zaldetor.Model.Projects.PDRP.ProjectRiskAssessment ToDbEntity()
        {
            // BaselineScenario is set in the initializer. The other fields are assigned
            // afterwards, in the same order as the mapping constructor.
            var model = new Zaldetor.Model.Projects.PDRP.ProjectRiskAssessment
            {
                BaselineScenario = BaselineScenario
            };
            // Copies the same five fields as ProjectRiskAssessmentQuestionFormModel.ToDbEntity. A
            // field added to the question types has to be added here and in all three sections
            // below as well.
            model.DataQuality = DataQuality.ConvertAll(g => new Zaldetor.Model.Projects.PDRP.ProjectRiskAssessmentQuestion
            {
                Risk = g.Risk,
                RiskDescription = g.RiskDescription,
                RiskDescriptionDefault = g.RiskDescriptionDefault,
                RiskMitigationMeasure = g.RiskMitigationMeasure,
                RiskMitigationMeasureDefault = g.RiskMitigationMeasureDefault,
            });

            model.HumanCondition = HumanCondition.ConvertAll(g => new Zaldetor.Model.Projects.PDRP.ProjectRiskAssessmentQuestion
            {
                Risk = g.Risk,
                RiskDescription = g.RiskDescription,
                RiskDescriptionDefault = g.RiskDescriptionDefault,
                RiskMitigationMeasure = g.RiskMitigationMeasure,
                RiskMitigationMeasureDefault = g.RiskMitigationMeasureDefault,
            });

            model.ManagementRisk = ManagementRisk.ConvertAll(g => new Zaldetor.Model.Projects.PDRP.ProjectRiskAssessmentQuestion
            {
                Risk = g.Risk,
                RiskDescription = g.RiskDescription,
                RiskDescriptionDefault = g.RiskDescriptionDefault,
                RiskMitigationMeasure = g.RiskMitigationMeasure,
                RiskMitigationMeasureDefault = g.RiskMitigationMeasureDefault,
            });

            model.NaturalCondition = NaturalCondition.ConvertAll(g => new Zaldetor.Model.Projects.PDRP.ProjectRiskAssessmentQuestion
            {
                Risk = g.Risk,
                RiskDescription = g.RiskDescription,
                RiskDescriptionDefault = g.RiskDescriptionDefault,
                RiskMitigationMeasure = g.RiskMitigationMeasure,
                RiskMitigationMeasureDefault = g.RiskMitigationMeasureDefault,
            });


            // Written back as it was read, so the timestamp in the returned entity is the one the
            // form was loaded with.
            model.UpdatedAt = UpdatedAt;

            return model;
        }

        /// <summary>
        /// Sets the preset question lists: 3 in DataQuality, 6 in HumanCondition, 2 in
        /// ManagementRisk and 1 in NaturalCondition. Each preset sets only Risk,
        /// RiskDescriptionDefault and RiskMitigationMeasureDefault. The count and order here decide
        /// the indexes that change history later reports for sections that had no stored questions.
        /// </summary>
        private void Initialize()
        {
            DataQuality = new List<ProjectRiskAssessmentQuestionFormModel>
            {
                new ProjectRiskAssessmentQuestionFormModel
                {
                    Risk = "Inaccurate C Measurement in Soil",
                    RiskDescriptionDefault = "Sample process / data collection introduces human error and potential bias. Examples include point source C measurement and aerial/satellite estimates.",
                    RiskMitigationMeasureDefault = "A fully digital, hands-off measurement process delivers secured data to Azure based secured data storage. Human induced bias is eliminated relative to soil-based carbon measurement."
                },
                  new ProjectRiskAssessmentQuestionFormModel
                  {
                      Risk = "Loss of Inorganic C through Increased Microbial Activity",
                      RiskDescriptionDefault = "As soil organic increases, biotic activity will increase in response. Increased activity will impact organic and potentially the inorganic Carbon present. Ignoring potential reduction of in-organic carbon delivers a possible over-estimation of total sequestered carbon.",
                      RiskMitigationMeasureDefault = "The Mobile Inelastic Neutron Scattering (MINS) technology measures total soil-based carbon. Both organic and in-organic carbon are considered; the ZALDETOR process confirms net overall change in both forms of carbon."
                  },
                  new ProjectRiskAssessmentQuestionFormModel
                  {
                      Risk = "Inadequate Amount of Soil Measured",
                      RiskDescriptionDefault = "Sampling process physically measures too small a soil sample to deliver confidence in soil carbon.",
                      RiskMitigationMeasureDefault = "The MINS process measures on average a minimum of 2.05% of total soil by volume in each hectare. Measurement is 1.5m width to a depth of 30cm, with a continuous ‘ribbon’ of C-data collected as the MINS cart traverses the field. 205m2 of 10,000m2 is measured and Carbon for the hectare is determined."
                  }
            };
            HumanCondition = new List<ProjectRiskAssessmentQuestionFormModel>
            {
                new ProjectRiskAssessmentQuestionFormModel
                {
                    Risk = "Title Change",
                    RiskDescriptionDefault = "The land is sold and the new owner does not pursue previous obligations.",
                    RiskMitigationMeasureDefault = "The ZALDETOR agreement provides the landowner an off-ramp in the event they wish to separate from the program. A concluding measurement is done, and accounts are settled.\r\nThose withdrawing from the contract have no claim on future financial benefits."
                },
                new ProjectRiskAssessmentQuestionFormModel
                {
                    Risk = "Social Response or Prevailing Practice Bias",
                    RiskDescriptionDefault =
                        "Conventional farming practices are the most common agricultural practices in "
                        + "the project region. During the project, some farm operators may encounter "
                        + "significant peer pressure to conform to the status quo. Consequently, they "
                        + "underperform or withdraw from the project.",
                     RiskMitigationMeasureDefault = "Access to proper agronomic advice will position farmers to discuss future potential benefits. Knowledge dissemination will reduce social pressure, support greater adoption of positive benefits, and provide backstop support to the farmer regarding changes underway.\r\nOpportunity for advance payment, and co-benefits like reduced input costs and higher productivity will incent them to maintain practice changes and demonstrate regional viability of changes underway. A series of meaningful incentives will be delivered."
                },
                new ProjectRiskAssessmentQuestionFormModel
                {
                    Risk = "Financial Viability or Cost of Implementation",
                    RiskDescriptionDefault = "Farmers find that implementing project activities is not financially viable for them over the duration of the project, meaning they do not follow their management plan and deliver suboptimal outcomes.",
                    RiskMitigationMeasureDefault = "Proper agronomic advice is required to support plan purposes. Part of advice is cost viability of proposed changes of practice. Integration of agronomic advisor reduces risk from the outset.\r\nThe ZALDETOR business model provides an option for advance payment of carbon sequestered. These funds can be directed by the farmer in support of requisite infrastructure."
                },
                new ProjectRiskAssessmentQuestionFormModel
                {
                    Risk = "Long Term Interest (Land Withdrawal)",
                    RiskDescriptionDefault =
                        "The farm operator is a landowner, and they decide to withdraw "
                        + "their land from the project.",
                    RiskMitigationMeasureDefault = "The ZALDETOR agreement provides the landowner an opportunity to withdraw in the event they wish to separate from the program. A concluding measurement is done, and accounts are settled.\r\nThose withdrawing from the contract have no claim on future financial benefits."
                },
                new ProjectRiskAssessmentQuestionFormModel
                {
                    Risk = "Owner Tenant Conflict",
                    RiskDescriptionDefault =
                        "The owner and the tenant differ. During the course of delivery there is conflict "
                        + "regarding direction, implementation and sharing of benefits.",
                    RiskMitigationMeasureDefault = "At the outset of the contract period ZALDETOR requires that the landlord and any tenant have reached agreement on the changes of practice to be implemented and the sharing of benefits, if any. This is confirmed to ZALDETOR. ZALDETOR does not intercede in these discussions."
                },
                new ProjectRiskAssessmentQuestionFormModel
                {
                    Risk = "Knowledge Transfer (Agronomic Advice)",
                    RiskDescriptionDefault =
                        "Farmers without appropriate training or support "
                        + "deliver poor management practices during their transition, delivering suboptimal outcomes.",
                    RiskMitigationMeasureDefault =
                        "Prior to the commencement of the project, project owners must demonstrate that they have the capability to implement the practice change(s) and if required have access to appropriate advice and materials to effect the change. As such, the risk of farmers undertaking unwise or impractical practice changes because of their local circumstances or a lack of suitable expert support in implementing their plan appropriately is reduced."
                }
            };

            ManagementRisk = new List<ProjectRiskAssessmentQuestionFormModel>
            {
                new ProjectRiskAssessmentQuestionFormModel
                {
                    Risk = "Natural Pests",
                    RiskDescriptionDefault =
                        "A pest or disease outbreak destroys a crop, affecting the biomass "
                        + "growth in a particular year and its contribution to removals.",
                    RiskMitigationMeasureDefault = "Project Owners are encouraged to access to agronomic advice to mitigate potential loss. The famer also is encouraged to carry adequate crop insurance in response."
                },
                new ProjectRiskAssessmentQuestionFormModel
                {
                    Risk = "Natural Disasters",
                    RiskDescriptionDefault =
                        "Extreme weather events (drought/flood/wind damage, etc.) impacts crop "
                        + "production and thus affects biomass production.",
                    RiskMitigationMeasureDefault = "The famer is encouraged to carry adequate crop insurance in response."
                }
            };


            NaturalCondition = new List<ProjectRiskAssessmentQuestionFormModel>
            {
                new ProjectRiskAssessmentQuestionFormModel
                {
                    Risk = "Reversal",
                    RiskDescriptionDefault = "There may be a reversal in soil carbon stocks.",
                    RiskMitigationMeasureDefault = "ZALDETOR maintains a risk volume retention buffer and a cash volume retention buffer pool to offset losses."
                }
            };
        }

        /// <summary>
        /// Runs the four sections in a fixed order, so the returned records are grouped by section:
        /// DataQuality first, then HumanCondition, ManagementRisk and NaturalCondition. The list is
        /// built fresh on each call. Only RiskDescription and RiskMitigationMeasure are compared;
        /// Risk and the default texts are never compared.
        /// </summary>
        public static List<Zaldetor.Model.Projects.PDRP.PDRPChangedProperty> GetChangerHistory(string? formName, ProjectRiskAssessmentFormModel newModel, Zaldetor.Model.Projects.PDRP.ProjectRiskAssessment oldModel)
        {
            // Shared output list that every ProcessDifferences call appends to through
            // ChangeHistoryCommon.GetChangedProperty.
            var changedProps = new List<Zaldetor.Model.Projects.PDRP.PDRPChangedProperty>();
            ProcessDifferences(newModel.DataQuality, oldModel.DataQuality, formName, "DataQuality", changedProps);
            ProcessDifferences(newModel.HumanCondition, oldModel.HumanCondition, formName, "HumanCondition", changedProps);
            ProcessDifferences(newModel.ManagementRisk, oldModel.ManagementRisk, formName, "ManagementRisk", changedProps);
            ProcessDifferences(newModel.NaturalCondition, oldModel.NaturalCondition, formName, "NaturalCondition", changedProps);
            return changedProps;
        }

        /// <summary>
        /// Walks whichever list is longer so that added and removed questions are both visited.
        /// Where the shorter side has no entry at an index, it uses a blank question whose text
        /// fields are null. For example, with 3 new and 2 old DataQuality questions, index 2 is
        /// compared against a blank old question and reported under the path
        /// "{formName}.DataQuality[2].RiskDescription".
        /// </summary>
        private static void ProcessDifferences(List<ProjectRiskAssessmentQuestionFormModel>? newQuestions, List<Zaldetor.Model.Projects.PDRP.ProjectRiskAssessmentQuestion>? oldQuestions, string? formName, string riskName, List<Zaldetor.Model.Projects.PDRP.PDRPChangedProperty> model)
        {
            if (newQuestions.Count >= oldQuestions.Count)
            {
                var counter = 0;
                foreach (var question in newQuestions)
                {
                    // A new question beyond the end of the old list is compared against an empty
                    // entity question.
                    var oldQuestion = counter < oldQuestions.Count ? oldQuestions[counter] : new Zaldetor.Model.Projects.PDRP.ProjectRiskAssessmentQuestion();
                    // The path is built from formName, the section name, the index and the field
                    // name. A null formName leaves the text before the first dot empty.
                    // ChangeHistoryCommon.GetChangedProperty receives both values and the target
                    // list, and it decides whether a record is added.
                    ChangeHistoryCommon.GetChangedProperty(model, question.RiskDescription, oldQuestion.RiskDescription, $"{formName}.{riskName}[{counter}].RiskDescription");
                    ChangeHistoryCommon.GetChangedProperty(model, question.RiskMitigationMeasure, oldQuestion.RiskMitigationMeasure, $"{formName}.{riskName}[{counter}].RiskMitigationMeasure");
                    counter++;
                }
            }
            else
            {
                // Reached only when questions were removed, so the old list is longer and drives
                // the loop.
                var counter = 0;
                foreach (var oldQuestion in oldQuestions)
                {
                    // An old question with no new counterpart is compared against an empty form
                    // question, so a deletion shows up as the text changing from the old value to
                    // null.
                    var question = counter < newQuestions.Count ? newQuestions[counter] : new ProjectRiskAssessmentQuestionFormModel();
                    ChangeHistoryCommon.GetChangedProperty(model, question.RiskDescription, oldQuestion.RiskDescription, $"{formName}.{riskName}[{counter}].RiskDescription");
                    ChangeHistoryCommon.GetChangedProperty(model, question.RiskMitigationMeasure, oldQuestion.RiskMitigationMeasure, $"{formName}.{riskName}[{counter}].RiskMitigationMeasure");
                    counter++;
                }
            }
        }

        /// <summary>
        /// Has no rules of its own on the form; it only delegates each question in each section to
        /// the per-question validator. BaselineScenario and UpdatedAt are left unchecked.
        /// </summary>
        public class ProjectRiskAssessmentFluentValidator : AbstractValidator<ProjectRiskAssessmentFormModel>
        {
            public ProjectRiskAssessmentFluentValidator()
            {
                // RuleForEach runs the child validator on every element, so errors for a question
                // are reported against its indexed path within the section.
                RuleForEach(x => x.DataQuality).SetValidator(new ProjectRiskAssessmentQuestionFormModel.ProjectRiskAssessmentQuestionFluentValidator());

                RuleForEach(x => x.HumanCondition).SetValidator(new ProjectRiskAssessmentQuestionFormModel.ProjectRiskAssessmentQuestionFluentValidator());

                RuleForEach(x => x.ManagementRisk).SetValidator(new ProjectRiskAssessmentQuestionFormModel.ProjectRiskAssessmentQuestionFluentValidator());

                RuleForEach(x => x.NaturalCondition).SetValidator(new ProjectRiskAssessmentQuestionFormModel.ProjectRiskAssessmentQuestionFluentValidator());
            }
            /// <summary>
            /// Adapter that validates a single property of a form model passed as object and
            /// returns its error messages. The cast throws if the object is not a
            /// ProjectRiskAssessmentFormModel.
            /// </summary>
            public Func<object, string, Task<IEnumerable<string>>> ValidateValue => async (model, propertyName) =>
            {
                // IncludeProperties limits the run to rules for the named property, so errors in
                // other sections do not appear in the result.
                var result = await ValidateAsync(ValidationContext<ProjectRiskAssessmentFormModel>
                    .CreateWithOptions((ProjectRiskAssessmentFormModel)model, x => x.IncludeProperties(propertyName)));
                // Returns an empty array instead of an empty query, so a valid result never
                // enumerates the errors.
                if (result.IsValid)
                    return Array.Empty<string>();
                return result.Errors.Select(e => e.ErrorMessage);
            };
        }
    }
}
