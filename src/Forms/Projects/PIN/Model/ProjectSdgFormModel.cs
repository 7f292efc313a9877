/*
 * Holds the form state for choosing sustainable development goals: a fixed catalog of seventeen
 * choices, each flagged as selected or not, plus a justification text and an UpdatedAt stamp.
 * Building from a stored ProjectSdg recreates the catalog and flags the entries whose Code appears
 * in the stored list. ToDbEntity reverses this by keeping only the flagged entries.
 * GetChangerHistory compares a form model with a stored record one catalog entry at a time. The
 * nested validator checks the selection and the text, and also exposes a per-property delegate for
 * validating single form fields.
 */
using Zaldetor.Model.Projects.PDRP;
using Zaldetor.Model.Projects.PIN;
using Zaldetor.Web.UI.Commons.Client.Forms.Projects.ChangeHistory;
using FluentValidation;
using FluentValidation.Results;

namespace Zaldetor.Web.UI.Commons.Client.Forms.Projects.PIN.Model;

public class ProjectSdgFormModel
{
    public List<SdgChoiceFormModel> Sdg { get; set; }
    public string Justification { get; set; }
    /// <summary>
    /// Only copied from the stored record and back out by ToDbEntity; nothing in this class changes
    /// it.
    /// </summary>
    public long UpdatedAt;

    /// <summary>
    /// Starts with the full catalog and nothing selected.
    /// </summary>
    public ProjectSdgFormModel()
    {
        Initialize();
    }

    public ProjectSdgFormModel(ProjectSdg projectSdg)
    {
        // The catalog must exist before matching, so only stored choices whose Code matches a
        // catalog entry survive. A stored choice with an unknown code is dropped. Title always
        // comes from the catalog, while Color and Description are taken from the stored choice.
        Initialize();
        if (Sdg != null)
            foreach (var sdg in Sdg)
            {
                // projectSdg.Sdg must not be null, or calling Find on it throws a
                // NullReferenceException.
                var findSdg = projectSdg.Sdg.Find(s => s.Code == sdg.Code);
                if (findSdg != null)
                {
                    sdg.IsSelected = true;
                    sdg.Color = findSdg.Color;
                    sdg.Description = findSdg.Description;
                }
            }

        Justification = projectSdg.Justification;
        UpdatedAt = projectSdg.UpdatedAt;
    }

    /// <summary>
    /// Selected entries keep catalog order: choosing sdg13 and then sdg2 stores sdg2 first. With
    /// nothing selected, it stores an empty list.
    /// </summary>
    public ProjectSdg ToDbEntity() => new()
    {
        Sdg = Sdg.FindAll(s => s.IsSelected).ConvertAll(s => new SdgChoice()
        {
            Code = s.Code,
            Title = s.Title,
            Description = s.Description,
            Color = s.Color
        }),
        Justification = Justification,
        UpdatedAt = UpdatedAt
    };

    /// <summary>
    /// Walks every catalog entry of the new model and passes its current flag, its previous flag
    /// and a property path to GetChangedPropertyForBool, which collects into changeHistoryList.
    /// </summary>
    public static List<PDRPChangedProperty> GetChangerHistory(string formName, ProjectSdgFormModel newModel,
        ProjectSdg oldModel)
    {
        var changeHistoryList = new List<PDRPChangedProperty>();

        // count is the entry's position in newModel.Sdg, so with formName "Pin" the entry sdg13 at
        // index 12 gives the path "Pin.Sdg[12].IsSelected".
        var count = 0;
        foreach (var newQuestion in newModel.Sdg)
        {
            // The old flag is true exactly when the stored record contains a choice with the same
            // Code.
            var oldQuestion = oldModel.Sdg.Find(lu => lu.Code == newQuestion.Code) != null;
            ChangeHistoryCommon.GetChangedPropertyForBool(changeHistoryList, newQuestion.IsSelected, oldQuestion, $"{formName}.Sdg[{count}].IsSelected");
            count++;
        }

        return changeHistoryList;
    }

    public class ProjectSdgFluentValidator : AbstractValidator<ProjectSdgFormModel>
    {
        public ProjectSdgFluentValidator()
        {
            // The predicate receives the whole model. IsEmpty returns true when at least one entry
            // is selected, so the rule passes then and reports the message only when nothing is
            // selected.
            RuleFor(x => x.Sdg).Must((value, cancellationToken) => IsEmpty(value.Sdg)).WithMessage("Sdg must not be empty.");
            // The checks run in sequence, and a text can fail more than one of them. For example,
            // "A" passes NotEmpty and Matches but fails Length, while "Cost: $5" fails Matches
            // because "$" is a symbol, not punctuation under \p{P}. Accented letters such as "é"
            // are also rejected, because only a-z and A-Z are allowed.
            RuleFor(x => x.Justification)
                .NotEmpty().WithMessage("Justification is required.")
                .Matches("^[a-zA-Z \\d\\n\\r\\s\\p{P}]+$").WithMessage("Justification can only contain Latin characters, numbers, punctuation, and spaces.")
                .Length(2, 1500).WithMessage("Justification must contain at least 2 characters and a maximum of 1500 characters.");
         }

        private bool IsEmpty(List<SdgChoiceFormModel> list)
        {
            // Counts the entries flagged as selected; zero makes the method return false.
            if (list.Where(x => x.IsSelected == true).ToList().Count == 0)
            {
                return false;
            }

            return true;
        }
        /// <summary>
        /// Shaped as a field-level validation callback. It casts the model, so passing any object
        /// other than a ProjectSdgFormModel throws. It then runs only the rules for the named
        /// property, e.g. "Justification". It returns an empty array when that property is valid,
        /// and otherwise all its error messages.
        /// </summary>
        public Func<object, string, Task<IEnumerable<string>>> ValidateValue => async (model, propertyName) =>
        {
            var result = await ValidateAsync(ValidationContext<ProjectSdgFormModel>.CreateWithOptions((ProjectSdgFormModel)model, x => x.IncludeProperties(propertyName)));
            if (result.IsValid)
                return Array.Empty<string>();
            return result.Errors.Select(e => e.ErrorMessage);
        };
    }

    /// <summary>
    /// Defines the fixed catalog. Its order sets the indices used in the change-history paths, and
    /// every Code must be unique because both the constructor and GetChangerHistory match entries
    /// by Code.
    /// </summary>
    private void Initialize()
    {
        Sdg = new List<SdgChoiceFormModel>
        {
            new()
            {
                // Code is the matching key shared with stored SdgChoice records; changing a code
                // here stops earlier stored selections for it from loading.
                Code = "sdg1",
                Title = "No Poverty",
                Description = "End poverty in all its forms everywhere.",
                Color = "#e5233d"
            },
            new()
            {
                Code = "sdg2",
                Title = "Zero Hunger",
                Description = "End hunger, achieve food security and improved nutrition and promote sustainable agriculture.",
                Color = "#dda73a"
            },
            new()
            {
                Code = "sdg3",
                Title = "Good Health and Well-being",
                Description = "Ensure healthy lives and promote well-being for all at all ages.",
                Color = "#4ca146"
            },
            new()
            {
                Code = "sdg4",
                Title = "Quality Education",
                Description = "Ensure inclusive and equitable quality education and promote lifelong learning opportunities for all.",
                Color = "#c5192d"
            },
            new()
            {
                Code = "sdg5",
                Title = "Gender Equality",
                Description = "Achieve gender equality and empower all women and girls.",
                Color = "#ef402c"
            },
            new()
            {
                Code = "sdg6",
                Title = "Clean Water and Sanitation",
                Description = "Ensure availability and sustainable management of water and sanitation for all.",
                Color = "#27bfe6"
            },
            new()
            {
                Code = "sdg7",
                Title = "Affordable and Clean Energy",
                Description = "Ensure access to affordable, reliable, sustainable and modern energy for all.",
                Color = "#fbc412"
            },
            new()
            {
                Code = "sdg8",
                Title = "Decent Work and Economic Growth",
                Description = "Promote sustained, inclusive and sustainable economic growth, full and productive employment and decent work for all.",
                Color = "#a31c44"
            },
            new()
            {
                Code = "sdg9",
                Title = "Industry, Innovation and Infrastructure",
                Description = "Build resilient infrastructure, promote inclusive and sustainable industrialization and foster innovation.",
                Color = "#f26a2d"
            },
            new()
            {
                Code = "sdg10",
                Title = "Reduced Inequality",
                Description = "Reduce inequality within and among countries.",
                Color = "#e01483"
            },
            new()
            {
                Code = "sdg11",
                Title = "Sustainable Cities and Communities",
                Description = "Make cities and human settlements inclusive, safe, resilient and sustainable.",
                Color = "#f89d2a"
            },
            new()
            {
                Code = "sdg12",
                Title = "Responsible Consumption and Production",
                Description = "Ensure sustainable consumption and production patterns.",
                Color = "#bf8d2c"
            },
            new()
            {
                Code = "sdg13",
                Title = "Climate Action",
                Description = "Take urgent action to combat climate change and its impacts.",
                Color = "#407f46"
            },
            new()
            {
                Code = "sdg14",
                Title = "Life Below Water",
                Description = "Conserve and sustainably use the oceans, seas and marine resources for sustainable development.",
                Color = "#1f97d4"
            },
            new()
            {
                Code = "sdg15",
                Title = "Life on Land",
                Description = "Protect, restore and promote sustainable use of terrestrial ecosystems, sustainably manage forests, combat desertification, and halt and reverse land degradation and halt biodiversity loss.",
                Color = "#59ba48"
            },
            new()
            {
                Code = "sdg16",
                Title = "Peace, Justice and Strong Institutions",
                Description = "Promote peaceful and inclusive societies for sustainable development, provide access to justice for all and build effective, accountable and inclusive institutions at all levels.",
                Color = "#126a9f"
            },
            new()
            {
                Code = "sdg17",
                Title = "Partnerships for the Goal",
                Description = "Strengthen the means of implementation and revitalize the global partnership for sustainable development.",
                Color = "#13496b"
            },
        };
    }
}
