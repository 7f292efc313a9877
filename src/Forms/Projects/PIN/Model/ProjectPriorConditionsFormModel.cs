/*
 * Holds a project's prior-condition answers for an editable form and moves them between the form
 * and the stored ProjectPriorConditions record. Both constructors first build the fixed
 * five-option land-use list. The record constructor then copies the answers and ticks the options
 * whose codes the record lists, and ToDbEntity reverses this by keeping only ticked options. The
 * nested validator requires one set value for each integer answer and at least one land use, and
 * it offers a per-field delegate for the form. GetChangerHistory compares an edited form against
 * the stored record field by field and names each entry by form name and property path.
 */
using Zaldetor.Model.Projects.PDRP;
using Zaldetor.Model.Projects.PIN;
using Zaldetor.Web.UI.Commons.Client.Forms.Projects.ChangeHistory;
using FluentValidation;
using Microsoft.AspNetCore.Components.Forms;
using MudBlazor;
using System;
using System.Collections.Generic;
using System.Linq;
using Task = System.Threading.Tasks.Task;

namespace Zaldetor.Web.UI.Commons.Client.Forms.Projects.PIN.Model
{
    public class ProjectPriorConditionsFormModel
    {
        /// <summary>
        /// Copied from the record and written back unchanged by ToDbEntity; nothing in this class
        /// sets it otherwise.
        /// </summary>
        public long UpdatedAt;

        /// <summary>
        /// After construction this always holds the five options built by Initialize, in that
        /// order; selection state and any typed Input live on each SelectModel.
        /// </summary>
        public List<SelectModel> LandUse { get; set; }

        public int BaselinePeriod { get; set; }

        /// <summary>
        /// The yes/no answers are held as ints, and the validator accepts exactly one value per
        /// question, either 0 or 1.
        /// </summary>
        public int IsForestLand { get; set; }

        public int IsDrainage { get; set; }

        public int IsWetland { get; set; }

        public int IsProtectedArea { get; set; }

        public int IsMeasurementPossible { get; set; }

        public int AttendsLegalRequirements { get; set; }

        public int IsOwned { get; set; }

        public int PredictsAgriculturalBurning { get; set; }

        public int ProvidesMethodologyEvidence { get; set; }

        public int ProvidesSectionEvidence { get; set; }

        /// <summary>
        /// A file newly picked in the form; ToDbEntity never writes it to the record, and it is
        /// only passed to the change history alongside ProofDocumentsPath, which carries the stored
        /// path.
        /// </summary>
        public IBrowserFile ProofDocuments { get; set; }

        public string ProofDocumentsPath { get; set; }

        public long ProofDocumentsUploadedAt { get; set; }

        /// <summary>
        /// Gives a form with every land-use option unselected and every int answer, BaselinePeriod
        /// included, at 0.
        /// </summary>
        public ProjectPriorConditionsFormModel()
        {
            Initialize();
        }

        public ProjectPriorConditionsFormModel(ProjectPriorConditions projectPriorConditions)
        {
            // Initialize must run before the copy loop below, because that loop ticks options in
            // the list it builds.
            Initialize();

            BaselinePeriod = projectPriorConditions.BaselinePeriod;
            IsForestLand = projectPriorConditions.IsForestLand;
            IsDrainage = projectPriorConditions.IsDrainage;
            IsWetland = projectPriorConditions.IsWetland;
            IsProtectedArea = projectPriorConditions.IsProtectedArea;
            IsMeasurementPossible = projectPriorConditions.IsMeasurementPossible;
            AttendsLegalRequirements = projectPriorConditions.AttendsLegalRequirements;
            IsOwned = projectPriorConditions.IsOwned;
            ProvidesSectionEvidence = projectPriorConditions.ProvidesSectionEvidence;
            ProvidesMethodologyEvidence = projectPriorConditions.ProvidesMethodologyEvidence;
            PredictsAgriculturalBurning = projectPriorConditions.PredictsAgriculturalBurning;
            ProofDocumentsPath = projectPriorConditions.ProofDocuments;
            ProofDocumentsUploadedAt = projectPriorConditions.ProofDocumentsUploadedAt;

            UpdatedAt = projectPriorConditions.UpdatedAt;

            // Marks each built option as selected when the record lists its code, so the record's
            // order and any extra stored codes have no effect on the form list.
            if (LandUse != null)
            {
                foreach (var landUse in LandUse)
                {
                    // projectPriorConditions.LandUse must be non-null here, since Find is called
                    // on it for every option.
                    var selectChoiceAnswer = projectPriorConditions.LandUse.Find(g => g.Code == landUse.Code);

                    if (selectChoiceAnswer != null)
                    {
                        landUse.IsSelected = true;

                        // A null stored Input leaves the option's Input as Initialize left it.
                        if (selectChoiceAnswer.Input != null)
                        {
                            landUse.Input = selectChoiceAnswer.Input;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds a new record from the form's current state; ProofDocuments receives the stored
        /// path, not the picked file.
        /// </summary>
        public ProjectPriorConditions ToDbEntity()
        {
            var projectPriorConditions = new ProjectPriorConditions
            {
                BaselinePeriod = BaselinePeriod,
                IsForestLand = IsForestLand,
                IsDrainage = IsDrainage,
                IsWetland = IsWetland,
                IsProtectedArea = IsProtectedArea,
                IsMeasurementPossible = IsMeasurementPossible,
                AttendsLegalRequirements = AttendsLegalRequirements,
                IsOwned = IsOwned,
                PredictsAgriculturalBurning = PredictsAgriculturalBurning,
                ProvidesMethodologyEvidence = ProvidesMethodologyEvidence,
                ProvidesSectionEvidence = ProvidesSectionEvidence,
                ProofDocuments = ProofDocumentsPath,
                ProofDocumentsUploadedAt = ProofDocumentsUploadedAt,
                UpdatedAt = UpdatedAt
            };


            // Only ticked options are kept, so the record's list holds selections only; for
            // example, with lu1 and lu5 ticked it gets two SelectChoice entries carrying code,
            // label and Input.
            projectPriorConditions.LandUse = LandUse
                .FindAll(lu => lu.IsSelected)
                .ConvertAll(lu => new SelectChoice
                {
                    Code = lu.Code,
                    Content = lu.Content,
                    Input = lu.Input
                });

            return projectPriorConditions;
        }

        /// <summary>
        /// Each rule targets one property, which lets ValidateValue run a single field's rule by
        /// name.
        /// </summary>
        public class ProjectPriorConditionsValidator : AbstractValidator<ProjectPriorConditionsFormModel>
        {
            public ProjectPriorConditionsValidator()
            {
                // Each rule passes on exactly one value; for example, IsForestLand = 1 fails with
                // its message, and so does the BaselinePeriod of 0 that a fresh form starts with.
                RuleFor(x => x.BaselinePeriod)
                    .Must(x => x.Equals(3)).WithMessage("Baseline period is required and valid input are: 3 years.");
                RuleFor(x => x.IsForestLand)
                    .Must(x => x.Equals(0)).WithMessage("The land must have NOT been a forest land at any point during the baseline period and must NOT currently be a forest land.");
                RuleFor(x => x.IsDrainage)
                    .Must(x => x.Equals(0)).WithMessage("During the baseline period the land must have NOT been subject to the drainage of a wetland.");
                RuleFor(x => x.IsWetland)
                    .Must(x => x.Equals(0)).WithMessage("During the baseline period the land must have NOT been a wetland.");
                RuleFor(x => x.IsProtectedArea)
                    .Must(x => x.Equals(0)).WithMessage("The project area must NOT be a conservation nor a protected area (according to the local regulations, including forests, national parks, in heritage, indigenous protected area, others).");
                RuleFor(x => x.IsMeasurementPossible)
                    .Must(x => x.Equals(1)).WithMessage("It MUST be possible to measure GHG sources, sinks or reservoirs in the soil of the land consistently with the requirements of this methodology.");
                RuleFor(x => x.AttendsLegalRequirements)
                    .Must(x => x.Equals(1)).WithMessage("The project MUST attend all legal requirements during the baseline period and project activity period of pertinent local, state, and national legislations.");
                RuleFor(x => x.IsOwned)
                    .Must(x => x.Equals(1)).WithMessage("The project MUST be owned or managed by the project owner or project proponent throughout the project activity lifetime.");
                RuleFor(x => x.ProvidesMethodologyEvidence)
                    .Must(x => x.Equals(1)).WithMessage("The project MUST provide enough and credible evidence which attend the requirements of this methodology.");
                RuleFor(x => x.PredictsAgriculturalBurning)
                    .Must(x => x.Equals(0)).WithMessage("The project must NOT predict agricultural burning for any purpose such as waste disposal, disease control, land and crop management, or others.");
                RuleFor(x => x.ProvidesSectionEvidence)
                    .Must(x => x.Equals(1)).WithMessage("The project MUST supply sufficient evidence that attends the requirements of this section.");
                // The rule reads the whole model's list and passes only when IsEmpty returns true.
                RuleFor(x => x.LandUse)
                    .Must((value, cancellationToken) => IsEmpty(value.LandUse))
                    .WithMessage("Land use must have at least one option selected.");
            }

            /// <summary>
            /// Returns true when at least one option is selected and false when none are, which is
            /// the result the LandUse rule needs in order to pass; a null list would throw.
            /// </summary>
            private bool IsEmpty(List<SelectModel> list)
            {
                var selected = list.Where(x => x.IsSelected).ToList();
                if (selected.Count == 0)
                {
                    return false;
                }
                return true;
            }

            /// <summary>
            /// Returns a function that takes a model object and a property name and resolves to
            /// that property's error messages, or an empty sequence when it is valid.
            /// </summary>
            public Func<object, string, System.Threading.Tasks.Task<IEnumerable<string>>> ValidateValue
            {
                get
                {
                    return async (model, propertyName) =>
                    {
                        // IncludeProperties limits the run to the named property, so only that
                        // field's rule fires; the cast throws if model is not a
                        // ProjectPriorConditionsFormModel.
                        var result = await ValidateAsync(ValidationContext<ProjectPriorConditionsFormModel>.CreateWithOptions((ProjectPriorConditionsFormModel) model, x => x.IncludeProperties(propertyName)));
                        if (result.IsValid)
                            return Array.Empty<string>();
                        return result.Errors.Select(e => e.ErrorMessage);
                    };
                }
            }
        }

        /// <summary>
        /// The same list is handed to every ChangeHistoryCommon helper and returned after all
        /// comparisons; each path name is prefixed with formName, such as "Step2.IsWetland".
        /// </summary>
        public static List<PDRPChangedProperty> GetChangerHistory(string formName, ProjectPriorConditionsFormModel newModel, ProjectPriorConditions oldModel)
        {
            var list = new List<PDRPChangedProperty>();
            ChangeHistoryCommon.GetChangedPropertyForInt(list, newModel.BaselinePeriod, oldModel.BaselinePeriod, $"{formName}.BaselinePeriod");
            ChangeHistoryCommon.GetChangedPropertyForIntBool(list, newModel?.IsForestLand, oldModel?.IsForestLand, $"{formName}.IsForestLand");
            ChangeHistoryCommon.GetChangedPropertyForIntBool(list, newModel?.IsDrainage, oldModel?.IsDrainage, $"{formName}.IsDrainage");
            ChangeHistoryCommon.GetChangedPropertyForIntBool(list, newModel?.IsWetland, oldModel?.IsWetland, $"{formName}.IsWetland");
            ChangeHistoryCommon.GetChangedPropertyForIntBool(list, newModel?.IsProtectedArea, oldModel?.IsProtectedArea, $"{formName}.IsProtectedArea");
            ChangeHistoryCommon.GetChangedPropertyForIntBool(list, newModel?.IsMeasurementPossible, oldModel.IsMeasurementPossible, $"{formName}.IsMeasurementPossible");
            ChangeHistoryCommon.GetChangedPropertyForIntBool(list, newModel?.AttendsLegalRequirements, oldModel?.AttendsLegalRequirements, $"{formName}.AttendsLegalRequirements");
            ChangeHistoryCommon.GetChangedPropertyForIntBool(list, newModel?.IsOwned, oldModel?.IsOwned, $"{formName}.IsOwned");
            ChangeHistoryCommon.GetChangedPropertyForIntBool(list, newModel?.PredictsAgriculturalBurning, oldModel?.PredictsAgriculturalBurning, $"{formName}.PredictsAgriculturalBurning");
            ChangeHistoryCommon.GetChangedPropertyForIntBool(list, newModel?.ProvidesMethodologyEvidence, oldModel?.ProvidesMethodologyEvidence, $"{formName}.ProvidesMethodologyEvidence");
            ChangeHistoryCommon.GetChangedPropertyForIntBool(list, newModel?.ProvidesSectionEvidence, oldModel?.ProvidesSectionEvidence, $"{formName}.ProvidesSectionEvidence");
            // Gets the picked file and the form's path together with the stored path, so the
            // helper can weigh a new upload against the previous document.
            ChangeHistoryCommon.GetChangedPropertyForFile(list, newModel.ProofDocuments, newModel.ProofDocumentsPath, oldModel.ProofDocuments, $"{formName}.ProofDocuments");
            // j tracks the option's position in newModel.LandUse, which is fixed by Initialize:
            // lu1 maps to index 0 and lu5 maps to index 4.
            var j = 0;
            foreach (var newQuestion in newModel.LandUse)
            {
                // Because the stored list holds only selected options, the presence of a code
                // means it was selected before; only selection state is compared here, not Input
                // text.
                bool isChecked = oldModel.LandUse.Find(lu => lu.Code == newQuestion.Code) != null;
                ChangeHistoryCommon.GetChangedPropertyForBool(list, newQuestion.IsSelected, isChecked, @$"{formName}.LandUse[{j}].IsSelected");
                j++;
            }

            return list;
        }

        /// <summary>
        /// Divides by 1024 twice in float arithmetic; for example, 5,242,880 bytes gives 5.0
        /// megabytes.
        /// </summary>
        public static double ConvertBytesToMegabytes(long bytes)
        {
            return (bytes / 1024f) / 1024f;
        }

        private void Initialize()
        {
            // The codes link form options to stored SelectChoice entries, and the list order sets
            // the LandUse index used in change-history paths, so reordering or recoding these
            // entries affects both.
            LandUse = new List<SelectModel>
            {
                new SelectModel
				{
				    Code = "lu1",
				    Content = "Pasture"
				},
                new SelectModel
                {
                    Code = "lu2",
                    Content = "Cropping"
                },
                new SelectModel
                {
                    Code = "lu3",
                    Content = "Bare Fallow"
                },
                new SelectModel
                {
                    Code = "lu4",
                    Content = "Degraded area by human or natural disasters"
                },
                new SelectModel
                {
                    Code = "lu5",
                    Content = "Other (please, specify)"
                }
            };
        }
    }
}
