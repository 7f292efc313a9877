/*
 * Backs the project-description form: a fixed menu of GHG practice options plus four free-text
 * fields, loaded from and written back to the ProjectDescription entity. Loading marks as selected
 * each menu option whose Code appears in the entity's Ghg list and restores its Input. ToDbEntity
 * reverses this by keeping only the selected options. The nested validators check the text fields
 * and the Input of each selected option, and ValidateValue lets a UI check a single named
 * property. GetChangerHistory compares an edited model with the stored entity field by field and
 * option by option, collecting PDRPChangedProperty records.
 */
using Zaldetor.Model.Projects.PIN;
using FluentValidation;
using FluentValidation.Results;
using Zaldetor.Model.Projects.PDRP;
using Zaldetor.Web.UI.Commons.Client.Forms.Projects.ChangeHistory;

namespace Zaldetor.Web.UI.Commons.Client.Forms.Projects.PIN.Model
{
    public class ProjectDescriptionFormModel
    {
        /// <summary>
        /// Always the menu built by Initialize, in that order; positions in this list become the
        /// indexes used in change-history keys.
        /// </summary>
        public List<SelectModel> Ghg { get; set; }
        public string Description { get; set; } = "";
        public string Commodities { get; set; } = "";
        public string Purpose { get; set; } = "";
        public string CurrentPractices { get; set; } = "";
        /// <summary>
        /// Public field, true by default; when false the validator skips every CurrentPractices
        /// rule, so an empty value passes.
        /// </summary>
        public bool RequireCurrentPractices = true;

        public ProjectDescriptionFormModel()
        {
            Initialize();
        }

        /// <summary>
        /// Initialize must run first, because the GHG loop below walks only the fixed menu: a
        /// stored choice whose Code is not in the menu is not loaded here, and so it is absent from
        /// the next ToDbEntity.
        /// </summary>
        public ProjectDescriptionFormModel(Zaldetor.Model.Projects.PIN.ProjectDescription projectDescription)
        {
            Initialize();
            Description = projectDescription.Description;
            Commodities = projectDescription.Commodities;
            Purpose = projectDescription.Purpose;
            CurrentPractices = projectDescription.CurrentPractices;

            if (Ghg != null)
            {
                foreach (var ghg in Ghg)
                {
                    var existingChoice = projectDescription.Ghg.Find(g => g.Code == ghg.Code);
                    if (existingChoice != null )
                    {
                        ghg.IsSelected = true;
                        // A stored choice with a null Input still marks the option selected but
                        // leaves its Input untouched.
                        if (existingChoice.Input != null)
                        {
                            ghg.Input = existingChoice.Input;
                        }
                    }
                }                
            }

            // Carried through unchanged so ToDbEntity hands back the value that was loaded.
            UpdatedAt = projectDescription.UpdatedAt;

        }

        public Zaldetor.Model.Projects.PIN.ProjectDescription ToDbEntity()
        {
            var entity = new Zaldetor.Model.Projects.PIN.ProjectDescription()
            {
                Description = Description,
                Commodities = Commodities,
                Purpose = Purpose,
                CurrentPractices = CurrentPractices
            };

            // Only ticked options are stored, each copied into a new SelectChoice; an unticked
            // option is left out entirely, which is why the loading constructor and
            // GetChangerHistory treat the presence of a Code as meaning selected.
            entity.Ghg = this.Ghg.FindAll(g => g.IsSelected).ConvertAll(g => new SelectChoice() { Code = g.Code, Content = g.Content, Input = g.Input });

            entity.UpdatedAt = this.UpdatedAt;

            return entity;
        }

        /// <summary>
        /// Codes are matched by value everywhere except the change-history index, which follows the
        /// position in this list.
        /// </summary>
        private void Initialize()
        {
            Ghg = new List<SelectModel>
            {
                new SelectModel {Code="ghg1", Content="Minimize soil disturbance (tillage)"},
                new SelectModel {Code="ghg2", Content="Reduce synthetic inputs (pesticides and fertilisers)"},
                new SelectModel {Code="ghg3", Content="Maximize soil coverage over time with living roots"},
                new SelectModel {Code="ghg4", Content="Maximize the functional role of biodiversity"},
                new SelectModel {Code="ghg5", Content="Improve water management"},
                new SelectModel {Code="ghg6", Content="Improve rice management"},
                new SelectModel {Code="ghg9", Content="Improve grazing practices"},
                new SelectModel {Code="ghg8", Content="Other"}
            };
        }

        public long UpdatedAt;


        /// <summary>
        /// Every text field uses the same pattern of ASCII letters, digits, whitespace and Unicode
        /// punctuation, so accented letters fail, and so do symbols such as + or $, which are not
        /// in the punctuation category.
        /// </summary>
        public class ProjectDescriptionFluentValidator : AbstractValidator<ProjectDescriptionFormModel>
        {
            public ProjectDescriptionFluentValidator()
            {
                // Length bounds are inclusive: a 49-character description fails, while 50 and 1000
                // characters pass.
                RuleFor(x => x.Description)
                    .NotEmpty().WithMessage("Project description is required.")
                    .Matches(@"^[a-zA-Z \d\n\r\s\p{P}]+$").WithMessage("Project description can only contain Latin characters, numbers, punctuation, and spaces.")
                    .Length(50, 1000).WithMessage("Project description must contain at least 50 characters and a maximum of 1000 characters.");

                RuleFor(x => x.Commodities)
                    .NotEmpty().WithMessage("Project commodities is required.")
                    .Matches(@"^[a-zA-Z \d\n\r\s\p{P}]+$").WithMessage("Project commodities can only contain Latin characters, numbers, punctuation, and spaces.")
                    .Length(3, 1000).WithMessage("Project commodities must contain at least 3 characters and a maximum of 1000 characters. ");

                RuleFor(x => x.Purpose)
                    .NotEmpty().WithMessage("Project purpose/objective is required.")
                    .Matches(@"^[a-zA-Z \d\n\r\s\p{P}]+$").WithMessage("Project purpose/objective can only contain Latin characters, numbers, punctuation, and spaces.")
                    .Length(5, 1500).WithMessage("Project purpose/objective must contain at least 5 characters and a maximum of 1500 characters.");

                // Every menu item is passed to SelectModelValidator, which ignores unticked ones.
                RuleForEach(x => x.Ghg).SetValidator(new SelectModelValidator());

                // CurrentPractices has no length limit, only the required and pattern checks, and
                // both apply only while RequireCurrentPractices is true.
                When(x => x.RequireCurrentPractices, () =>
                {
                    RuleFor(x => x.CurrentPractices)
                        .NotEmpty().WithMessage("Project current practices is required.")
                        .Matches(@"^[a-zA-Z \d\n\r\s\p{P}]+$").WithMessage("Project current practices can only contain Latin characters, numbers, punctuation, and spaces.");
                });
            }

            /// <summary>
            /// Per-field validation for the UI: casts the object to this model, runs only the rules
            /// for the property named by propertyName, and returns that property's error messages,
            /// or an empty array when it is valid.
            /// </summary>
            public Func<object, string, Task<IEnumerable<string>>> ValidateValue => async (model, propertyName) =>
            {
                ValidationResult result = await ValidateAsync(ValidationContext<ProjectDescriptionFormModel>.CreateWithOptions((ProjectDescriptionFormModel)model, x => x.IncludeProperties(propertyName)));
                if (result.IsValid)
                    return Array.Empty<string>();
                return result.Errors.Select(e => e.ErrorMessage);
            };
        }

        public class SelectModelValidator : AbstractValidator<SelectModel>
        {
            public SelectModelValidator()
            {
                // Input is required only for a ticked option and must be 5 to 1500 characters
                // inclusive; an unticked option passes whatever its Input holds.
                When(x => x.IsSelected, () =>
                {
                    RuleFor(x => x.Input)
                        .NotEmpty().WithMessage("Input is required.")
                        .Matches(@"^[a-zA-Z \d\n\r\s\p{P}]+$").WithMessage("Type of GHG description can only contain Latin characters, numbers, punctuation, and spaces.")
                        .Length(5, 1500).WithMessage("Input should contain at least 5 characters and a maximum of 1500 characters.");

                });
            }
        }

        /// <summary>
        /// Each comparison is handed to ChangeHistoryCommon with a key built from formName; the
        /// stored entity holds only ticked options, so the presence of a Code there stands for that
        /// option's old selected state.
        /// </summary>
        public static List<PDRPChangedProperty> GetChangerHistory(string formName, ProjectDescriptionFormModel newModel, Zaldetor.Model.Projects.PIN.ProjectDescription oldModel)
        {
            var changedPropertiesList = new List<PDRPChangedProperty>();


            ChangeHistoryCommon.GetChangedProperty(changedPropertiesList, newModel.Description, oldModel.Description, formName + ".Description");
            ChangeHistoryCommon.GetChangedProperty(changedPropertiesList, newModel.Commodities, oldModel.Commodities, formName + ".Commodities");
            ChangeHistoryCommon.GetChangedProperty(changedPropertiesList, newModel.Purpose, oldModel.Purpose, formName + ".Purpose");
            ChangeHistoryCommon.GetChangedProperty(changedPropertiesList, newModel.CurrentPractices, oldModel.CurrentPractices, formName + ".CurrentPractices");

            // Counts positions in the new model's menu, not codes: for example ghg9 is reported as
            // Ghg[6] and ghg8 as Ghg[7].
            var index = 0;
            foreach (var newQuestion in newModel.Ghg)
            {


                var oldQuestion = oldModel.Ghg.Where(q => q.Code == newQuestion.Code).FirstOrDefault();
                // Same lookup as oldQuestion, reduced to a bool; newly ticking ghg5 compares true
                // against false under Ghg[4].
                var isOldInputSelected = oldModel.Ghg.Find(lu => lu.Code == newQuestion.Code) != null;

                ChangeHistoryCommon.GetChangedPropertyForBool(changedPropertiesList, newQuestion.IsSelected, isOldInputSelected, $"{formName}.Ghg[{index}].IsSelected");
                // Input is compared only when the option was ticked before: for a newly ticked
                // option only the IsSelected change is passed on, while for an option unticked now
                // the new Input is still compared with the stored one.
                if (oldQuestion != null)
                {
                    ChangeHistoryCommon.GetChangedProperty(changedPropertiesList, newQuestion.Input, oldQuestion.Input, $"{formName}.Ghg[{index}].Input");
                }
                index++;
            }

            return changedPropertiesList;
        }

    }
}
