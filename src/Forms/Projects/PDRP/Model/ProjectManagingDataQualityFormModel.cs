/*
 * Maps a stored managing-data-quality entity to and from a form that holds a fixed checklist of
 * record items, a free-text "other" description and an uploaded records file. The constructor that
 * takes an entity first builds the default checklist. It then copies each item's RecordProvided
 * flag from the stored question with the same Item text, so stored items that are not in the
 * default list are dropped. GetChangerHistory compares an edited form with the stored entity and
 * collects changed-property entries whose paths start with formName. The nested validators expose
 * ValidateValue so a form can check one property at a time by name.
 */
using Zaldetor.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using FluentValidation;
namespace Zaldetor.Web.UI.Commons.Client.Forms.Projects.PDRP.Model;

public class ProjectManagingDataQualityFormModel
{
    public long UpdatedAt { get; set; }

    /// <summary>
    /// Holds a file picked in the browser. ToDbEntity never copies it; it is only passed to the
    /// file-change check in GetChangerHistory, together with RecordsPath.
    /// </summary>
    public Microsoft.AspNetCore.Components.Forms.IBrowserFile RecordsFile { get; set; }

    public string RecordsPath { get; set; }

    public long RecordsUploadedAt { get; set; }

    public string OtherDescription { get; set; }

    public List<ProjectManagingDataQualityQuestionFormModel> Questions { get; set; } = new();

    public ProjectManagingDataQualityFormModel()
    {
        Initialize();
    }

    /// <summary>
    /// Initialize must run before the loop, because the loop walks the default Questions rather
    /// than the stored ones. A stored item whose text differs from every default label is ignored,
    /// and the matching default keeps its preset value (true for all items except "Other").
    /// </summary>
    public ProjectManagingDataQualityFormModel(Zaldetor.Model.Projects.PDRP.ProjectManagingDataQuality projectManagingDataQuality)
    {
        Initialize();

        foreach (var formQuestion in Questions)
        {
            // Find returns the first stored question with equal Item text, so if the text appears
            // more than once, only the first copy is used.
            var dbQuestion = projectManagingDataQuality.Questions.Find(g => g.Item == formQuestion.Item);
            if (dbQuestion != null)
                formQuestion.RecordProvided = dbQuestion.RecordProvided;
        }

        OtherDescription = projectManagingDataQuality.OtherDescription;
        // The entity's Records value is the stored path; the form keeps it apart from RecordsFile
        // so an existing upload survives when no new file is picked.
        RecordsPath = projectManagingDataQuality.Records;
        RecordsUploadedAt = projectManagingDataQuality.RecordsUploadedAt;
        UpdatedAt = projectManagingDataQuality.UpdatedAt;
    }

    /// <summary>
    /// Builds a new entity with fresh question objects. Only RecordsPath is written; RecordsFile
    /// stays in the form.
    /// </summary>
    public Zaldetor.Model.Projects.PDRP.ProjectManagingDataQuality ToDbEntity()
    {
        return new Zaldetor.Model.Projects.PDRP.ProjectManagingDataQuality()
        {
            Questions = Questions.ConvertAll(g => new Zaldetor.Model.Projects.PDRP.ProjectManagingDataQualityQuestion()
            {
                Item = g.Item,
                RecordProvided = g.RecordProvided
            }),
            OtherDescription = OtherDescription,
            Records = RecordsPath,
            RecordsUploadedAt = RecordsUploadedAt,
            UpdatedAt = UpdatedAt
        };
    }

    /// <summary>
    /// The list order sets the index used in the Questions[n] change-history paths. Nine items
    /// default to provided and "Other" defaults to not provided.
    /// </summary>
    private void Initialize()
    {
        Questions = new()
        {
            new() { Item = "Fuel and energy usage record", RecordProvided = true },
            new() { Item = "Fertiliser application data", RecordProvided = true },
            new() { Item = "Nutrient management data", RecordProvided = true },
            new() { Item = "Planting data", RecordProvided = true },
            new() { Item = "Grazing practices (e.g. stock rates, duration, intensity of grazing)", RecordProvided = true },
            new() { Item = "Water management/irrigation data", RecordProvided = true },
            new() { Item = "Crop rotation and harvest data", RecordProvided = true },
            new() { Item = "Yield data", RecordProvided = true },
            new() { Item = "Project area ownership or lease record", RecordProvided = true },
            new() { Item = "Other", RecordProvided = false }
        };
    }

    /// <summary>
    /// Questions are compared only when both lists have the same count; otherwise no question
    /// changes are reported, but the file comparison still runs. fieldIndex advances even when no
    /// old item matches, so each path index is the item's position in the new list. For example,
    /// "Nutrient management data" is third, so its path is
    /// "{formName}.Questions[2].RecordProvided".
    /// </summary>
    public static List<Zaldetor.Model.Projects.PDRP.PDRPChangedProperty> GetChangerHistory(string formName, ProjectManagingDataQualityFormModel newModel, Zaldetor.Model.Projects.PDRP.ProjectManagingDataQuality oldModel)
    {
        var returnValue = new List<Zaldetor.Model.Projects.PDRP.PDRPChangedProperty>();

        if (newModel.Questions.Count == oldModel.Questions.Count)
        {
            int fieldIndex = 0;

            foreach (var newQuestion in newModel.Questions)
            {
                // Pairs questions by Item text, not by position, so a reordered stored list still
                // lines up with the form.
                var oldQuestion = oldModel.Questions
                    .Where(q => q.Item == newQuestion.Item)
                    .FirstOrDefault();

                if (oldQuestion != null)
                {
                    Client.Forms.Projects.ChangeHistory.ChangeHistoryCommon.GetChangedPropertyForBool(
                        returnValue,
                        newQuestion.RecordProvided,
                        oldQuestion.RecordProvided,
                        $"{formName}.Questions[{fieldIndex}].RecordProvided");
                }
                fieldIndex++;
            }
        }

        // Runs whatever the question counts are, with the new file, the form's current path and
        // the stored path.
        Client.Forms.Projects.ChangeHistory.ChangeHistoryCommon.GetChangedPropertyForFile(
            returnValue,
            newModel.RecordsFile,
            newModel.RecordsPath,
            oldModel.Records,
            formName + ".RecordsFile");

        return returnValue;
    }

    public class ProjectManagingDataQualityFluentValidator
        : AbstractValidator<ProjectManagingDataQualityFormModel>
    {
        public ProjectManagingDataQualityFluentValidator()
        {
            // Each question is checked by the question validator. That validator defines no rules,
            // so it adds no errors.
            RuleForEach(x => x.Questions).SetValidator(new ProjectManagingDataQualityQuestionFormModel.ProjectManagingDataQualityQuestionFluentValidator());
        }

        /// <summary>
        /// The field-level validation hook. It casts the passed object to this form type, so any
        /// other type throws InvalidCastException. IncludeProperties limits the run to the named
        /// property, and a valid result yields an empty array instead of an empty error list.
        /// </summary>
        public Func<object, string, Task<IEnumerable<string>>> ValidateValue =>
            async (model, propertyName) =>
            {
                var result = await ValidateAsync(
                    ValidationContext<ProjectManagingDataQualityFormModel>.CreateWithOptions(
                        (ProjectManagingDataQualityFormModel)model,
                        x => x.IncludeProperties(propertyName)));

                if (result.IsValid)
                    return Array.Empty<string>();

                return result.Errors.Select(e => e.ErrorMessage);
            };
    }

}

public class ProjectManagingDataQualityQuestionFormModel
{
    /// <summary>
    /// Item is the label text. Both the entity constructor and GetChangerHistory use it as the key
    /// that matches form questions to stored ones.
    /// </summary>
    public string Item { get; set; }

    public bool RecordProvided { get; set; }

    public ProjectManagingDataQualityQuestionFormModel()
    { }

    public ProjectManagingDataQualityQuestionFormModel(Zaldetor.Model.Projects.PDRP.ProjectManagingDataQualityQuestion projectManagingDataQualityQuestion)
    {
        Item = projectManagingDataQualityQuestion.Item;
        RecordProvided = projectManagingDataQualityQuestion.RecordProvided;
    }

    public Zaldetor.Model.Projects.PDRP.ProjectManagingDataQualityQuestion ToDbEntity()
    {
        return new Zaldetor.Model.Projects.PDRP.ProjectManagingDataQualityQuestion()
        {
            Item = Item,
            RecordProvided = RecordProvided
        };
    }

    /// <summary>
    /// Has no rules, so ValidateValue always returns an empty sequence for a question.
    /// </summary>
    public class ProjectManagingDataQualityQuestionFluentValidator : AbstractValidator<ProjectManagingDataQualityQuestionFormModel>
    {
        public ProjectManagingDataQualityQuestionFluentValidator()
        {
        }

        public Func<object, string, Task<IEnumerable<string>>> ValidateValue =>
            async (model, propertyName) =>
            {
                var result = await ValidateAsync(
                    ValidationContext<ProjectManagingDataQualityQuestionFormModel>.CreateWithOptions(
                        (ProjectManagingDataQualityQuestionFormModel)model,
                        x => x.IncludeProperties(propertyName)));

                if (result.IsValid)
                    return Array.Empty<string>();

                return result.Errors.Select(e => e.ErrorMessage);
            };
    }
}
