/*
 * Maps the baseline scenario determination form to and from its stored entity, lists field-level
 * changes between an edited form and the stored entity, and validates the form. Both constructors
 * start from the same eight-option checklist built by Initialize. Loading an entity only marks and
 * fills in the options whose codes it contains, and saving keeps only the marked options. Because
 * the stored entity holds only selected options, the change history treats a code's presence in
 * the old entity as its old selection state. The nested validator enforces the required
 * confirmations and the conditional justification, and it can check one property at a time.
 */
using Zaldetor.Model.Projects.PIN;
using Zaldetor.Web.UI.Commons.Client.Forms.Projects.ChangeHistory;
using FluentValidation;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Zaldetor.Web.UI.Commons.Client.Forms.Projects.PIN.Model
{
    public class ProjectBaselineScenarioDeterminationFormModel
    {
        public ProjectBaselineScenarioDeterminationFormModel()
        {
            Initialize();
        }

        /// <summary>
        /// Copies the confirmation flags, the justification and UpdatedAt from the entity, then
        /// lays its stored choices over the fresh checklist. A null entity, or a null
        /// RelevantInformation list on it, throws NullReferenceException.
        /// </summary>
        public ProjectBaselineScenarioDeterminationFormModel(ProjectBaselineDetermination projectOtherRelevantInformation)
        {
            Initialize();
            
            ConfirmsChanges = projectOtherRelevantInformation.ConfirmsChanges;
            ConfirmsData = projectOtherRelevantInformation.ConfirmsData;
            ConfirmsActivity = projectOtherRelevantInformation.ConfirmsActivity;
            ConfirmsBaselineScenario = projectOtherRelevantInformation.ConfirmsBaselineScenario;
            ConfirmsBusinessAsUsual = projectOtherRelevantInformation.ConfirmsBusinessAsUsual;
            BusinessAsUsualJustification = projectOtherRelevantInformation.BusinessAsUsualJustification;

            // update the flags of the checks
            foreach (var relevantInfo in RelevantInformation)
            {
                // Matching is by Code only, and if the entity holds the same code twice, Find
                // returns the first. Stored entries whose code is not among the eight options are
                // ignored, and options with no match stay unselected.
                var found = projectOtherRelevantInformation.RelevantInformation.Find(ri => ri.Code == relevantInfo.Code);
                if (found != null)
                {
                    relevantInfo.IsSelected = true;
                    
                    // A null stored Input leaves the option's Input untouched instead of
                    // overwriting it.
                    if (found.Input != null)
                    {
                        relevantInfo.Input = found.Input;
                    }
                }
            }
            
            UpdatedAt = projectOtherRelevantInformation.UpdatedAt;
        }

        public bool ConfirmsChanges;
        public bool ConfirmsBaselineScenario;
        public bool ConfirmsData;
        public bool ConfirmsBusinessAsUsual;
        public string BusinessAsUsualJustification;
        public bool ConfirmsActivity;
        public List<SelectModel> RelevantInformation = new();
        public long UpdatedAt;

        /// <summary>
        /// Builds a new entity from the current field values and reduces the checklist to its
        /// selected options, each copied into a new SelectChoice with its code, label and input.
        /// For example, if only ri2 and ri7 are ticked, the entity gets two entries, Technical and
        /// Site Specific.
        /// </summary>
        public ProjectBaselineDetermination ToDbEntity()
        {
            var projectOtherRelevantInformation = new ProjectBaselineDetermination()
            {
                ConfirmsChanges = ConfirmsChanges,
                ConfirmsData = ConfirmsData,
                ConfirmsActivity = ConfirmsActivity,
                ConfirmsBaselineScenario = ConfirmsBaselineScenario,
                ConfirmsBusinessAsUsual = ConfirmsBusinessAsUsual,
                BusinessAsUsualJustification = BusinessAsUsualJustification
            };
            
            // add the selected content from the check boxes
            projectOtherRelevantInformation.RelevantInformation = RelevantInformation
                .FindAll(ri => ri.IsSelected)
                .ConvertAll(ri => new SelectChoice
                {
                    Code = ri.Code,
                    Content = ri.Content,
                    Input = ri.Input
                });
            projectOtherRelevantInformation.UpdatedAt = UpdatedAt;
            
            return projectOtherRelevantInformation;
        }

        /// <summary>
        /// Compares an edited form with the stored entity and returns the list filled by the
        /// ChangeHistoryCommon helpers. Each call is keyed by a path built from formName and the
        /// field name. Scalar fields are compared one by one, and the checklist is walked in the
        /// new model's order.
        /// </summary>
        public static List<Zaldetor.Model.Projects.PDRP.PDRPChangedProperty> GetChangerHistory(string formName, ProjectBaselineScenarioDeterminationFormModel newModel,
            Zaldetor.Model.Projects.PIN.ProjectBaselineDetermination oldModel)
        {
            var changes = new List<Zaldetor.Model.Projects.PDRP.PDRPChangedProperty>();
            ChangeHistoryCommon.GetChangedPropertyForBool(changes, newModel.ConfirmsChanges, oldModel.ConfirmsChanges, $"{formName}.ConfirmsChanges");
            ChangeHistoryCommon.GetChangedPropertyForBool(changes, newModel.ConfirmsBaselineScenario, oldModel.ConfirmsBaselineScenario, $"{formName}.ConfirmsBaselineScenario");
            ChangeHistoryCommon.GetChangedPropertyForBool(changes, newModel.ConfirmsData, oldModel.ConfirmsData, $"{formName}.ConfirmsData");
            ChangeHistoryCommon.GetChangedPropertyForBool(changes, newModel.ConfirmsBusinessAsUsual, oldModel.ConfirmsBusinessAsUsual, $"{formName}.ConfirmsBusinessAsUsual");
            ChangeHistoryCommon.GetChangedPropertyForBool(changes, newModel.ConfirmsActivity, oldModel.ConfirmsActivity, $"{formName}.ConfirmsActivity");
            ChangeHistoryCommon.GetChangedProperty(changes, newModel.BusinessAsUsualJustification, oldModel.BusinessAsUsualJustification, $"{formName}.BusinessAsUsualJustification");
            // i is the option's position in newModel's list and is used only to build the path, so
            // the path index follows the checklist order, not the position in the stored list.
            var i = 0;
            foreach (var newQuestion in newModel.RelevantInformation)
            {
                // Both lookups find the same first entry with the matching code, so oldExists is
                // true exactly when oldSelected is non-null.
                var oldSelected = oldModel.RelevantInformation.Where(q => q.Code == newQuestion.Code).FirstOrDefault();
                var oldExists = oldModel.RelevantInformation.Find(lu => lu.Code == newQuestion.Code) != null;
                // The stored entity holds only selected options, so a code's presence there is its
                // old selection state. For example, if ri3 (index 2) is now ticked but absent from
                // the stored list, true and false are passed with the path
                // formName.RelevantInformation[2].IsSelected.
                ChangeHistoryCommon.GetChangedPropertyForBool(changes, newQuestion.IsSelected, oldExists, $"{formName}.RelevantInformation[{i}].IsSelected");

                // Input is compared only for options that were stored before, so a newly ticked
                // option's Input is not compared here.
                if(oldSelected != null)
                {
                    ChangeHistoryCommon.GetChangedProperty(changes, newQuestion.Input, oldSelected.Input, $"{formName}.RelevantInformation[{i}].Input");
                }
                i++;
            }
            return changes;
        }

        /// <summary>
        /// Replaces RelevantInformation with a new list of eight options, codes ri1 to ri8, none of
        /// them selected. The stored entity refers to these options by code, so changing a code
        /// unlinks previously saved choices.
        /// </summary>
        private void Initialize()
        {
            this.RelevantInformation = new()
            {
                new SelectModel() { Code = "ri1", Content = "Legislative"},
                new SelectModel() { Code = "ri2", Content = "Technical"},
                new SelectModel() { Code = "ri3", Content = "Economic"},
                new SelectModel() { Code = "ri4", Content = "Socio-Cultural" },
                new SelectModel() { Code = "ri5", Content = "Environmental"},
                new SelectModel() { Code = "ri6", Content = "Geographic"},
                new SelectModel() { Code = "ri7", Content = "Site Specific"},
                new SelectModel() { Code = "ri8", Content = "Temporal Assumptions"}
            };
        }

        /// <summary>
        /// Requires ConfirmsChanges, ConfirmsBaselineScenario and ConfirmsData to be true, while
        /// ConfirmsActivity has no rule. The justification is checked only when
        /// ConfirmsBusinessAsUsual is false, and every checklist option goes through
        /// SelectModelValidator.
        /// </summary>
        public class ProjectBaselineDeterminationValidator : AbstractValidator<ProjectBaselineScenarioDeterminationFormModel>
        {
            public ProjectBaselineDeterminationValidator()
            {
                RuleFor(x => x.ConfirmsChanges)
                    .Must(x => x.Equals(true))
                    .WithMessage("The Project Owner must confirm that the Baseline Scenario is the current Project Owner’s activity, which should be described and controlled, attending all items listed on 6.4 of the ISO14064-2:2019 standard.");

                RuleFor(x => x.ConfirmsBaselineScenario)
                   .Must(x => x.Equals(true))
                   .WithMessage("The Project Owner must confirm that the Baseline Scenario is the current Project Owner’s activity, which should be described and controlled, attending all items listed on 6.4 of the ISO14064-2:2019 standard.");

                RuleFor(x => x.ConfirmsData)
                    .Must(x => x.Equals(true))
                    .WithMessage("\"PO/PP MUST confirm that data input follows process from PO/PP, ensuring that all information of the project are controlled and reliable.");

                // When business as usual is not confirmed, the justification must be non-empty and
                // between 5 and 1000 characters, so a 4-character text fails and a 5-character one
                // passes. When it is confirmed, the justification is not checked at all.
                this.When(x => !x.ConfirmsBusinessAsUsual, () =>
                {
                    RuleFor(x => x.BusinessAsUsualJustification)
                    .NotEmpty().WithMessage("Business as usual justification must contain at least 5 characters and maximum of 1000 characters.")
                    .Length(5, 1000).WithMessage("Business as usual justification must contain at least 5 characters and maximum of 1000 characters.");
                });

                RuleForEach(x => x.RelevantInformation).SetValidator(new SelectModel.SelectModelValidator());
            }

            /// <summary>
            /// Validates only the property named by propertyName and returns its error messages, or
            /// an empty sequence when it passes. The model argument is cast to this form type, so
            /// passing any other type throws InvalidCastException.
            /// </summary>
            public Func<object, string, Task<IEnumerable<string>>> ValidateValue => async (model, propertyName) =>
            {
                var result = await ValidateAsync(ValidationContext<ProjectBaselineScenarioDeterminationFormModel>.CreateWithOptions((ProjectBaselineScenarioDeterminationFormModel)model, x => x.IncludeProperties(propertyName)));
                if (result.IsValid)
                {
                    return Array.Empty<string>();
                }
                return result.Errors.Select(e => e.ErrorMessage);
            };
        }
    }
}
