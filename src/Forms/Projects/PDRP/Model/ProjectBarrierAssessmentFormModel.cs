/*
 * Holds the editable barrier assessment of a project: a summary text and a list of barrier
 * questions, each with baseline and alternative scenario text and their default wording. Both
 * constructors first load a built-in summary and eight default barrier questions. The entity
 * constructor then overwrites these with stored values, or seeds the scenario text from the
 * defaults when no questions are stored. ToDbEntity copies the form back into a
 * ProjectBarrierAssessment. GetChangerHistory reports summary and scenario changes against a
 * stored entity, and the nested validator checks summary length and each question.
 */
using Zaldetor.Model.Projects.PDRP;
using Zaldetor.Model.Projects.PIN;
using Zaldetor.Web.UI.Commons.Client.Forms.Projects.ChangeHistory;
using FluentValidation;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Zaldetor.Web.UI.Commons.Client.Forms.Projects.PDRP.Model;

public class ProjectBarrierAssessmentFormModel
{
    /// <summary>
    /// Declared non-null through null!, but every constructor assigns it through Initialize before
    /// returning.
    /// </summary>
    public string AssessmentSummary { get; set; } = null!;

    public List<BaselineAssessmentQuestionFormModel> Questions { get; set; } = new List<BaselineAssessmentQuestionFormModel>();

    /// <summary>
    /// Copied unchanged from the entity and back; nothing here changes it.
    /// </summary>
    public long UpdatedAt { get; set; }

    public ProjectBarrierAssessmentFormModel()
    {
        // A new form gets the default summary and the eight default questions. The scenario fields
        // are left unset, since Initialize fills only Barrier and the two default texts.
        Initialize();
    }

    public ProjectBarrierAssessmentFormModel(ProjectBarrierAssessment projectBarrierAssessment)
    {
        // Defaults are loaded first so that the fallback branch below has default questions to
        // copy.
        Initialize();
        // A null or empty stored summary becomes "" rather than keeping the default text that
        // Initialize set.
        if (String.IsNullOrEmpty(projectBarrierAssessment.AssessmentSummary))
        {
            AssessmentSummary = "";
        }
        else
        {
            AssessmentSummary = projectBarrierAssessment.AssessmentSummary;
        }

        // Stored questions replace the defaults completely, so a stored list holding some barriers
        // carries no defaults for the others.
        if (projectBarrierAssessment.Questions.Count > 0)
        {
            Questions = projectBarrierAssessment.Questions.ConvertAll(p => new BaselineAssessmentQuestionFormModel(p));
        }
        else
        {
            // With nothing stored, each default question is copied into an entity whose
            // BaselineScenario and AlternativeScenario start as the default texts. A new
            // assessment therefore opens with editable text already filled in.
            var temp = Questions.ConvertAll(g => new BaselineAssessmentQuestion()
            {
                Barrier = g.Barrier,
                BaselineScenario = g.BaselineScenarioDefault,
                BaselineScenarioDefault = g.BaselineScenarioDefault,
                AlternativeScenario = g.AlternativeScenarioDefault,
                AlternativeScenarioDefault = g.AlternativeScenarioDefault
            });
            // The entities are turned back into form models through the same constructor used for
            // stored questions.
            Questions = temp.ConvertAll(p => new BaselineAssessmentQuestionFormModel(p));
        }

        UpdatedAt = projectBarrierAssessment.UpdatedAt;
    }

    public ProjectBarrierAssessment ToDbEntity()
    {
        var result = new ProjectBarrierAssessment()
        {
            AssessmentSummary = AssessmentSummary
        };

        // Every question field, including the default texts, is written back, so the defaults
        // travel with the stored entity.
        result.Questions = Questions.ConvertAll(g => new BaselineAssessmentQuestion()
        {
            Barrier = g.Barrier,
            BaselineScenario = g.BaselineScenario,
            BaselineScenarioDefault = g.BaselineScenarioDefault,
            AlternativeScenario = g.AlternativeScenario,
            AlternativeScenarioDefault = g.AlternativeScenarioDefault
        });
        result.UpdatedAt = UpdatedAt;

        return result;
    }

    /// <summary>
    /// Shared by both constructors. It replaces the summary and the question list, so any earlier
    /// values are lost.
    /// </summary>
    private void Initialize()
    {
        // Default summary, well within the 1000-character limit checked by the validator.
        AssessmentSummary = "The outcome of the barrier assessment is that the baseline scenario is defined as the conditions most likely to occur in the absence of a proposed GHG project. Continuation of pre-project agricultural management practices is the most plausible baseline scenario.";
        // Eight default barriers. Barrier is the key GetChangerHistory uses to match a question to
        // its stored version, so renaming one here stops it matching questions stored under the
        // old name.
        Questions = new List<BaselineAssessmentQuestionFormModel>()
        {
            new BaselineAssessmentQuestionFormModel()
            {
                // Some default texts embed "\r\n" line breaks that carry into the seeded scenario
                // text.
                Barrier = "Financial Constraints - Operations",
                BaselineScenarioDefault = "Conventional agriculture is considered common practice. There are no additional investments required to continue with previously implemented.",
                AlternativeScenarioDefault = "The cost of adopting regenerative agriculture remains a commonly cited obstacle amongst farmers and organizations serving farmers. Farmers perceive a financial risk in adopting new practices.\r\n" +
                    "Financial opportunity is not well understood. Regenerative farming may produce lower yields at the outset, but may not equate to lower profits – LaCanne/Lundgren (2018) found that farms with regenerative practices were 78% more profitable than those practicing conventional agriculture. Regenerative farmers can give up some yield if it means making more profits, which regenerative agriculture makes possible by growing higher-margin crops and reducing inputs"
            },
            new BaselineAssessmentQuestionFormModel()
            {
                Barrier = "Financial Constraints – Market Price Premium",
                BaselineScenarioDefault = "Markets for conventional agriculture production are well known and established. Product prices are understood.",
                AlternativeScenarioDefault = "Consistent price premiums for regeneratively produced products could boost adoption of sustainable growing practices. Unfortunately, consumers rarely see this value in the price tag. Most consumers are unfamiliar with the term “regenerative” and many feel overwhelmed by the number of environmentally focused certifications on the market. However the new Sustainable Accounting Standards which require reporting on climate action and ESG impacts is expected to shift consumer and supply chain requirements towards produce grown sustainably."
            },
            new BaselineAssessmentQuestionFormModel()
            {
                Barrier = "Supply Chain Complexity",
                BaselineScenarioDefault = "In conventional agricultural supply chains, growers sell an undifferentiated commodity to a nearby grain elevator, processor, trader or marketer. These intermediate processors further refine and distribute food products. Selling into the undifferentiated global commodity market seems to erase the chance to price (and pay for) specific production practices.",
                AlternativeScenarioDefault = "Some stakeholders argue the complexity of agricultural supply chains is a barrier to regenerative adoption. Connecting farmers and ranchers with additional customers outside conventional supply chains could increase their bargaining power, enabling growers to capture more revenue from their products."
            },
            new BaselineAssessmentQuestionFormModel()
            {
                Barrier = "Legal Constraints",
                BaselineScenarioDefault = "No legislative barriers from continuing conventional agricultural practices have been identified. Globally, nations seek to secure own source food supply rather than constrain it.",
                AlternativeScenarioDefault = "When encountered on a national level they will be factored into the project assessment. No legislative barriers from implementing regenerative agriculture were identified."
            },
            new BaselineAssessmentQuestionFormModel()
            {
                Barrier = "Common Practices",
                BaselineScenarioDefault = "Conventional farming practices can be considered common practice. In the absence of this project, many of the participating farmers would have continued employing conventional management techniques.",
                AlternativeScenarioDefault = "As described, adoption of regenerative agriculture is not widespread. Select practices have been implemented in specific locations but are not widespread globally. Further, less understood is their ability to deliver net GHG sequestration"
            },
            new BaselineAssessmentQuestionFormModel()
            {
                Barrier = "Technology Adoption",
                BaselineScenarioDefault = "Conventional farmers often do not require additional technical knowledge or equipment, as they are familiar with farming management practices and have already been implementing these practices for numerous years.\r\n" +
                    "As new technologies emerge, farmers are supported and trained by representatives with regards to product specific technology and features.",
                AlternativeScenarioDefault = @"Farmers lack regionally specific knowledge, evidence, and models for transitioning to regenerative agriculture. Creating regional training programs, peer networks and agronomic advice networks capable of advising on regenerative agriculture is required. Regenerative agriculture is more complex and knowledge-intensive for the farmer to implement. Technical challenges of implementing regenerative agriculture can lead to multiple difficulties that are regionally specific."
            },
            new BaselineAssessmentQuestionFormModel()
            {
                Barrier = "Societal Pressure",
                BaselineScenarioDefault = "Conventional farming practices are the most common agricultural practices in the project region. During the project, some farm operators may encounter significant peer pressure to conform to the status quo.",
                AlternativeScenarioDefault = "Local communities remain an important source of influence over a farmer’s decision-making, a reality that is only enhanced by social media. Furthermore, the practices that a farmer implements on their fields are visible for all to see, leaving them more exposed to social and peer pressure than in many other industries. Since conventional agriculture remains the common practice, those practising regenerative agriculture remain outliers, breaking with the tradition of social norms."
            },
            new BaselineAssessmentQuestionFormModel()
            {
                Barrier = "Environmental Hindrance",
                BaselineScenarioDefault = "Conventional agriculture currently is the dominant food production system in most industrialized countries. It's characterized by large-scale monoculture, heavy use of chemical fertilizers and pesticides, and meat production in confined animal feeding operations. It is also defined by its heavy emphasis on a few crops intended for animal feed, biofuels, and processed food.\r\n" +
                    "Conventional agricultural practices have been linked to lower biodiversity, soil degradation, water contamination and water quality degradation.",
                AlternativeScenarioDefault = "Regenerative agriculture is a holistic system of practices and principles that seek to improve, not degrade natural resources.\r\n" +
                    "Floods, droughts and crop pests may prompt a farmer to revert to conventional farm practices to mitigate short term loss. Conventional response to waterlogged soils is tillage. Conventional response to drought is weed management, not cover cropping. Conventional response to insect infestation is chemical spraying. Conventional response to lack of nutrient response from organic fertilization is to revert to synthetic."
            }
        };
    }

    /// <summary>
    /// oldModel may be null. In that case every old value passed on is null, so each new summary
    /// and scenario value is compared with null.
    /// </summary>
    public static List<PDRPChangedProperty> GetChangerHistory(string formName, ProjectBarrierAssessmentFormModel newModel, ProjectBarrierAssessment? oldModel)
    {
        var result = new List<PDRPChangedProperty>();
        // The path has no index, for example "Barrier.AssessmentSummary" for formName "Barrier".
        ChangeHistoryCommon.GetChangedProperty(result, newModel.AssessmentSummary, oldModel?.AssessmentSummary, $"{formName}.AssessmentSummary");

        var counter = 0;
        // Only questions in the new model are walked. A stored question whose Barrier no longer
        // appears among them is not compared.
        foreach (var newQuestion in newModel.Questions)
        {
            // Questions are matched by Barrier text, not by position, and Find returns the first
            // match. With no match, oldQuestion is null and the old values passed on are null.
            var oldQuestion = oldModel?.Questions.Find(lu => lu.Barrier == newQuestion.Barrier);

            // Only the two scenario texts are compared. Barrier and the default texts produce no
            // entries here.
            ChangeHistoryCommon.GetChangedProperty(result, newQuestion?.BaselineScenario, oldQuestion?.BaselineScenario, $"{formName}.Questions[{counter}].BaselineScenario");
            ChangeHistoryCommon.GetChangedProperty(result, newQuestion?.AlternativeScenario, oldQuestion?.AlternativeScenario, $"{formName}.Questions[{counter}].AlternativeScenario");
            // The index in the path is the position in the new list, even when the matched old
            // question sat at another position.
            counter++;
        }

        return result;
    }

    public class ProjectBarrierAssessmentFluentValidator : AbstractValidator<ProjectBarrierAssessmentFormModel>
    {
        public ProjectBarrierAssessmentFluentValidator()
        {
            // Length(0, 1000) allows an empty summary and caps it at 1000 characters.
            RuleFor(x => x.AssessmentSummary).Length(0, 1000).WithMessage("Assessment summary must contain a maximum of 1000 characters.");
            // Each question is checked by its own validator.
            RuleForEach(x => x.Questions).SetValidator(new BaselineAssessmentQuestionFormModel.BaselineAssessmentQuestionFluentValidator());
        }

        public Func<object, string, Task<IEnumerable<string>>> ValidateValue => async (model, propertyName) =>
        {
            // Casts to this form model and, through IncludeProperties, runs only the rules for
            // propertyName. It returns an empty array when valid, otherwise the error messages.
            var result = await ValidateAsync(ValidationContext<ProjectBarrierAssessmentFormModel>.CreateWithOptions((ProjectBarrierAssessmentFormModel)model, x => x.IncludeProperties(propertyName)));
            if (result.IsValid)
            {
                return Array.Empty<string>();
            }

            return result.Errors.Select(e => e.ErrorMessage);
        };
    }
}
