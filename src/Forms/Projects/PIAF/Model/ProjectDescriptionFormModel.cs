/*
 * Holds a project's description, commodities, purpose and a fixed catalogue of selectable
 * practices (Ghg) as form data, and maps them to and from ProjectDescription. Both constructors
 * call Initialize first, so Ghg always starts with the same catalogue. The entity constructor then
 * marks matching entries as selected and restores their Input. ToDbEntity turns back only the
 * selected entries into SelectChoice items. Two validators check the text fields and each
 * catalogue entry; SelectModelValidator requires Input only when the "Other" entry is selected.
 */
using Zaldetor.Model.Projects.PIN;
using Zaldetor.Web.UI.Commons.Client.Forms.Projects.PIN.Model;
using FluentValidation;
using FluentValidation.Results;

namespace Zaldetor.Web.UI.Commons.Client.Forms.Projects.PIAF.Model;

public class ProjectDescriptionFormModel
{
    public string Description { get; set; } = "";

    public string Commodities { get; set; } = "";

    public string Purpose { get; set; } = "";

    public List<SelectModel>?  Ghg { get; set; }

    public ProjectDescriptionFormModel()
    {
        // A blank form still shows the full catalogue, with nothing selected.
        Initialize();
    }

    public ProjectDescriptionFormModel(ProjectDescription projectDescription)
    {
        // Initialize must run before the loop below, because the loop walks the catalogue, not the
        // stored choices. A stored code with no catalogue entry is therefore not shown. For
        // example, stored ghg2 and ghg8 with Input "cover crops" mark "Reduce synthetic inputs"
        // and "Other" as selected and set Other's Input.
        Initialize();

        this.Description = projectDescription.Description;
        this.Commodities = projectDescription.Commodities;
        this.Purpose = projectDescription.Purpose;

        if (Ghg is not null)
        {
            foreach (var ghg in Ghg)
            {
                var dbGhg = projectDescription.Ghg.Find(g => g.Code == ghg.Code);
                if (dbGhg is not null)
                {
                    ghg.IsSelected = true;
                    // A null stored Input leaves the catalogue entry's Input as it is.
                    if (dbGhg.Input is not null)
                    {
                        ghg.Input = dbGhg.Input;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Keeps only selected entries, in catalogue order, copying Code, Content and Input. Unselected
    /// entries are not saved at all, so a save and reload gives back the same selection.
    /// </summary>
    public ProjectDescription ToDbEntity()
        => new ProjectDescription()
        {
            Description = Description,
            Commodities = Commodities,
            Purpose = Purpose,
            Ghg = Ghg.FindAll(g => g.IsSelected).ConvertAll(g => new SelectChoice
            {
                Code = g.Code,
                Content = g.Content,
                Input = g.Input
            })
        };

    /// <summary>
    /// Replaces Ghg with a new list. The codes here are what stored choices are matched against,
    /// and the list order is the order of entries on the form and in the saved data.
    /// </summary>
    private void Initialize()
    {
        Ghg = new List<SelectModel>
        {
            new()
            {
                Code = "ghg1", Content = "Minimize soil disturbance (tillage)"
            },

            new()
            {
                Code = "ghg2", Content = "Reduce synthetic inputs (pesticides and fertilisers)"
            },

            new()
            {
                Code = "ghg3", Content = "Maximize soil coverage over time with living roots"
            },

            new ()
            {
                Code = "ghg4", Content = "Maximize the functional role of biodiversity"
            },

            new ()
            {
                Code = "ghg5", Content = "Improve water management"
            },

            new()
            {
                Code = "ghg6", Content = "Improve rice management"
            },

            new()
            {
                Code = "ghg9", Content = "Improve grazing practices"
            },

            new()
            {
                Code = "ghg8", Content = "Other"
            }
        };
    }

    public class ProjectDescriptionFluentValidator : AbstractValidator<ProjectDescriptionFormModel>
    {
        public ProjectDescriptionFluentValidator()
        {
            // The pattern admits Latin letters, digits, whitespace and any punctuation. Length is
            // checked separately, so a 40-character description in plain English fails only the
            // 50-character minimum.
            RuleFor(x => x.Description)
                .NotEmpty().WithMessage("Project description is required.")
                .Matches(@"^[a-zA-Z \d\n\r\s\p{P}]+$").WithMessage("Project description can only contain Latin characters, numbers, punctuation, and spaces.")
                .Length(50, 1000).WithMessage("Project description must contain at least 50 characters and a maximum of 1000 characters.");

            // Same pattern as Description, with a shorter minimum of 3 characters.
            RuleFor(x => x.Commodities)
                .NotEmpty().WithMessage("Project commodities is required.")
                .Matches(@"^[a-zA-Z \d\n\r\s\p{P}]+$").WithMessage("Project commodities can only contain Latin characters, numbers, punctuation, and spaces.")
                .Length(3, 1000).WithMessage("Project commodities must contain at least 3 characters and a maximum of 1000 characters. ");

            // Purpose allows 5 to 1500 characters, a longer maximum than the other two text
            // fields.
            RuleFor(x => x.Purpose)
                .NotEmpty().WithMessage("Project purpose/objective is required.")
                .Matches(@"^[a-zA-Z \d\n\r\s\p{P}]+$").WithMessage("Project purpose/objective can only contain Latin characters, numbers, punctuation, and spaces.")
                .Length(5, 1500).WithMessage("Project purpose/objective must contain at least 5 characters and a maximum of 1500 characters.");

            // Every catalogue entry is validated, but only a selected "Other" entry has rules, so
            // the others never produce errors.
            RuleForEach(x => x.Ghg)
                .SetValidator(new SelectModelValidator());
        }

        /// <summary>
        /// Only rules for the named property run, so checking "Description" ignores the Ghg
        /// entries.
        /// </summary>
        public Func<object, string, Task<IEnumerable<string>>> ValidateValue => async (model, propertyName) =>
        {
            ValidationResult result = await ValidateAsync(ValidationContext<ProjectDescriptionFormModel>
                .CreateWithOptions((ProjectDescriptionFormModel)model, x => x.IncludeProperties(propertyName)));
            if (result.IsValid)
            {
                return Array.Empty<string>();
            }
            return result.Errors.Select(e => e.ErrorMessage);
        };
    }

    public class SelectModelValidator : AbstractValidator<SelectModel>
    {
        public SelectModelValidator()
        {
            // Matches on the Content text "Other", not on the code. If "Other" is selected with
            // Input "abc", it fails the 5-character minimum. If "Other" is not selected, an empty
            // Input passes.
            When(x => x.IsSelected && x.Content == "Other", () =>
            {
                RuleFor(x => x.Input)
                    .NotEmpty().WithMessage($"Input is required.")
                    .Length(5, 1500).WithMessage("Input should contain at least 5 characters and a maximum of 1500 characters.");
            });
        }
    }
}
