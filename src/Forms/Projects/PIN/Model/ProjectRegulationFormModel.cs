/*
 * Holds the editable state of a project regulation record: one constructor copies a stored
 * ProjectRegulation into the form, and ToDbEntity builds a fresh entity back from it.
 * GetChangerHistory compares the edited form with the stored entity to list changed properties.
 * The nested validator demands a summary only when Requires is set, and ValidateValue checks one
 * named property at a time.
 */
using Zaldetor.Model.Projects.PDRP;
using Zaldetor.Model.Projects.PIN;
using Zaldetor.Web.UI.Commons.Client.Forms.Projects.ChangeHistory;
using FluentValidation;
using Microsoft.AspNetCore.Components.Forms;

namespace Zaldetor.Web.UI.Commons.Client.Forms.Projects.PIN.Model;

public class ProjectRegulationFormModel
{
    public long SummaryUploadedAt;
    public long UpdatedAt;
    public bool Requires { get; set; }

    public IBrowserFile? SummaryFile { get; set; }

    public string? SummaryFilePath { get; set; }

    public ProjectRegulationFormModel()
    {
    }


    public ProjectRegulationFormModel(ProjectRegulation projectRegulation)
    {
        Requires = projectRegulation.Requires;
        SummaryFilePath = projectRegulation.Summary;
        SummaryUploadedAt = projectRegulation.SummaryUploadedAt;
        UpdatedAt = projectRegulation.UpdatedAt;
    }
    
    /// <summary>
    /// SummaryFile has no counterpart in the entity; only SummaryFilePath is copied into Summary.
    /// </summary>
    public ProjectRegulation ToDbEntity()
    {
        var model = new ProjectRegulation
        {
            Requires = Requires,
            Summary = SummaryFilePath,
            SummaryUploadedAt = SummaryUploadedAt,
            UpdatedAt = UpdatedAt
        };

        return model;
    }


    public static List<PDRPChangedProperty> GetChangerHistory(string formName, ProjectRegulationFormModel newModel,
        ProjectRegulation oldModel)
    {
        var result = new List<PDRPChangedProperty>();

        // Keys are prefixed with the form name, so formName "Regulation" gives
        // "Regulation.SummaryFile"; the file check runs before the Requires check.
        ChangeHistoryCommon.GetChangedPropertyForFile(result, newModel.SummaryFile, newModel.SummaryFilePath, oldModel.Summary,
            $"{formName}.{nameof(newModel.SummaryFile)}");

        ChangeHistoryCommon.GetChangedPropertyForBool(result, newModel.Requires, oldModel.Requires,
            $"{formName}.{nameof(newModel.Requires)}");


        return result;
    }


    public class ProjectRegulationValidator : AbstractValidator<ProjectRegulationFormModel>
    {
        public ProjectRegulationValidator()
        {
            When(x => x.Requires,
                () =>
                {
                    // Passes if a new file is chosen or a saved path exists, so editing a stored
                    // record without uploading again still passes.
                    RuleFor(x => x.SummaryFile)
                        .Must((model, file) => file != null || !string.IsNullOrEmpty(model.SummaryFilePath))
                        .WithMessage("Summary of Environmental Impact Assessment (EIA) is required.");
                });

        }

        public Func<object, string, Task<IEnumerable<string>>> ValidateValue => async (model, propertyName) =>
        {
            // The cast throws InvalidCastException for any other model type; IncludeProperties
            // limits the run to the rules of propertyName.
            var result = await ValidateAsync(ValidationContext<ProjectRegulationFormModel>.CreateWithOptions((ProjectRegulationFormModel)model, x => x.IncludeProperties(propertyName)));
            if (result.IsValid)
                return Array.Empty<string>();
            return result.Errors.Select(e => e.ErrorMessage);
        };
    }
}
