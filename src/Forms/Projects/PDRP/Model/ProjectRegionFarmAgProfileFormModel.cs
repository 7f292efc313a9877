/*
 * Holds one farm's profile for editing: operation details, a summary, region, soil type and seven
 * fixed practice questions with free-text responses. The constructor that takes an entity builds
 * the default questions and then copies each response from the stored question with the same text.
 * ToDbEntity writes the four text fields and the question and response pairs back into a new
 * entity. The nested validator sets the required, length and character rules, and ValidateValue
 * runs them for a single named property.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Zaldetor.Model.Projects.PDRP;
using FluentValidation;

namespace Zaldetor.Web.UI.Commons.Client.Forms.Projects.PDRP.Model;

public class ProjectRegionFarmAgProfileFormModel
{
    /// <summary>
    /// A field, not a property. Neither constructor sets it and ToDbEntity does not write it.
    /// </summary>
    public long UpdatedAt;
    public string OperationDetails { get; set; }
    public string Summary { get; set; }
    public string Region { get; set; }
    public string SoilType { get; set; }
    public List<FormQuestionFormModel> Questions { get; set; } = new();
    public bool RequireCurrentPractices = true;

    public ProjectRegionFarmAgProfileFormModel()
    {
        Initialize();
    }

    /// <summary>
    /// A stored question whose text matches no default label is dropped, and that default keeps a
    /// null response.
    /// </summary>
    public ProjectRegionFarmAgProfileFormModel(ProjectRegionFarmAgProfile projectRegionFarmAgProfile)
    {
        Initialize();

        OperationDetails = projectRegionFarmAgProfile.OperationDetails;
        Summary = projectRegionFarmAgProfile.Summary;
        Region = projectRegionFarmAgProfile.Region;
        SoilType = projectRegionFarmAgProfile.SoilType;

        foreach (var formQuestion in Questions)
        {
            var q = projectRegionFarmAgProfile.Questions.Find(g => g.Question == formQuestion.Question);
            if (q != null)
                formQuestion.Response = q.Response;
        }
    }

    /// <summary>
    /// IsShowQuestionInError is not carried into the entity; only Question and Response are
    /// written.
    /// </summary>
    public ProjectRegionFarmAgProfile ToDbEntity()
    {
        return new ProjectRegionFarmAgProfile()
        {
            OperationDetails = OperationDetails,
            Summary = Summary,
            Region = Region,
            SoilType = SoilType,

            Questions = Questions.ConvertAll(g => new FormQuestion()
            {
                Question = g.Question,
                Response = g.Response
            })
        };
    }

    /// <summary>
    /// The order of these seven questions sets the Questions[n] indexes that the regenerative
    /// profile's change history pairs by position.
    /// </summary>
    private void Initialize()
    {
        Questions = new()
        {
            new() { Question = "Minimize Soil Disturbance (tillage)", IsShowQuestionInError = true},
            new() { Question = "Reduce Synthetic Inputs (pesticides & fertilizers)", IsShowQuestionInError = true},
            new() { Question = "Maximize Soil Coverage over time w/ Living Root", IsShowQuestionInError = true},
            new() { Question = "Maximize the Functional Role of Biodiversity", IsShowQuestionInError = true},
            new() { Question = "Improve Water Management", IsShowQuestionInError = true},
            new() { Question = "Improve Rice Management", IsShowQuestionInError = true},
            new() { Question = "Adapt Design to Local Context", IsShowQuestionInError = true}
        };
    }

    public class ProjectRegionFarmAgProfileFluentValidator
        : AbstractValidator<ProjectRegionFarmAgProfileFormModel>
    {
        public ProjectRegionFarmAgProfileFluentValidator()
        {
            // NotEmpty rejects null, empty and whitespace-only text. The pattern allows ASCII
            // letters, digits, whitespace and Unicode punctuation (\p{P}). Accented letters and
            // symbols such as "$" or "+" (not category P) fail, while "%" or "-" pass. Length
            // counts every character, line breaks included, from 2 to 2000.
            RuleFor(x => x.OperationDetails)
                .NotEmpty().WithMessage("Operation details are required.")
                .Matches(@"^[a-zA-Z \d\n\r\s\p{P}]+$").WithMessage("Operation details can contain only Latin characters, numbers, punctuation, and spaces.")
                .Length(2, 2000)
                .WithMessage("Operation details must contain at least 2 characters and a maximum of 2000 characters.");


            RuleFor(x => x.Summary)
                .NotEmpty().WithMessage("Description summary is required.")
                .Matches(@"^[a-zA-Z \d\n\r\s\p{P}]+$").WithMessage("Description summary can contain only Latin characters, numbers, punctuation, and spaces.")
                .Length(2, 2000)
                .WithMessage("Description summary must contain at least 2 characters and a maximum of 2000 characters.");


            // Unlike the two rules above, this pattern has no \d, so a value like "Zone 4" fails.
            RuleFor(x => x.Region)
                .NotEmpty().WithMessage("Region is required.")
                .Matches(@"^[a-zA-Z \s\p{P}]+$").WithMessage("Region can only contain Latin letters, punctuation, and whitespaces.")
                .Length(2, 50)
                .WithMessage("Region must contain at least 2 characters and a maximum of 50 characters.");


            // Soil type is optional. The Length rule passes a null or empty value and only limits
            // the length to 50.
            RuleFor(x => x.SoilType)
                .Length(0, 50)
                .WithMessage("Soil type must contain a maximum of 50 characters.");


            RuleForEach(x => x.Questions).SetValidator(new FormQuestionFormModel.ProjectRegionFarmAgProfileFormQuestionFluentValidator());
        }

        /// <summary>
        /// Same single-property hook as the other form validators. It casts the object to this form
        /// type and returns an empty array when the named property is valid.
        /// </summary>
        public Func<object, string, Task<IEnumerable<string>>> ValidateValue =>
           async (model, propertyName) =>
           {
               var result = await ValidateAsync(
                   ValidationContext<ProjectRegionFarmAgProfileFormModel>.CreateWithOptions(
                       (ProjectRegionFarmAgProfileFormModel)model,
                       x => x.IncludeProperties(propertyName)));

               if (result.IsValid)
                   return Array.Empty<string>();

               return result.Errors.Select(e => e.ErrorMessage);
           };
    }

}
