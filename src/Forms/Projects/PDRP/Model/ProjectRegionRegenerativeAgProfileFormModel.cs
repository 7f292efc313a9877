/*
 * Holds a regenerative-agriculture profile for editing as a list of farm profile forms, and
 * converts it to and from the stored entity. When the stored entity has no farms, the form starts
 * with one blank farm, so there is always at least one farm to edit. GetChangerHistory pairs old
 * and new farms by position and fills the shorter side with blank farms. ProcessDifferences then
 * compares each pair's text fields and question responses. The validator applies the farm
 * validator to every farm.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Zaldetor.Web.UI.Commons.Client.Forms.Projects.ChangeHistory;
using FluentValidation;

namespace Zaldetor.Web.UI.Commons.Client.Forms.Projects.PDRP.Model;

public class ProjectRegionRegenerativeAgProfileFormModel
{
    public long UpdatedAt { get; set; }

    /// <summary>
    /// The initializer runs before either constructor body, so Initialize can add to this list
    /// directly.
    /// </summary>
    public List<ProjectRegionFarmAgProfileFormModel> Farms { get; set; } = new();

    public ProjectRegionRegenerativeAgProfileFormModel()
    {
        Initialize();
    }

    public ProjectRegionRegenerativeAgProfileFormModel(Zaldetor.Model.Projects.PDRP.ProjectRegionRegenerativeAgProfile projectRegionRegenerativeAgProfile)
    {
        // An empty stored list becomes one blank farm rather than an empty form.
        if (projectRegionRegenerativeAgProfile.Farms.Count == 0)
            Initialize();
        else
            Farms = projectRegionRegenerativeAgProfile.Farms.ConvertAll(f => new ProjectRegionFarmAgProfileFormModel(f));

        // UpdatedAt is read through the CommonProjectInterestNoteEntity type, so that type's
        // member is used; ToDbEntity writes it the same way.
        UpdatedAt = ((Zaldetor.Model.Projects.PIN.CommonProjectInterestNoteEntity)projectRegionRegenerativeAgProfile).UpdatedAt;
    }

    public Zaldetor.Model.Projects.PDRP.ProjectRegionRegenerativeAgProfile ToDbEntity()
    {
        var entity = new Zaldetor.Model.Projects.PDRP.ProjectRegionRegenerativeAgProfile
        {
            Farms = Farms.ConvertAll(p => p.ToDbEntity())
        };

        ((Zaldetor.Model.Projects.PIN.CommonProjectInterestNoteEntity)entity).UpdatedAt = UpdatedAt;

        return entity;
    }

    private void Initialize()
    {
        Farms.Add(new ProjectRegionFarmAgProfileFormModel()
        {
        });
    }

    public static List<Zaldetor.Model.Projects.PDRP.PDRPChangedProperty> GetChangerHistory(
        string formName,
        ProjectRegionRegenerativeAgProfileFormModel newModel,
        Zaldetor.Model.Projects.PDRP.ProjectRegionRegenerativeAgProfile oldModel)
    {
        var returnValue = new List<Zaldetor.Model.Projects.PDRP.PDRPChangedProperty>();

        // Loops over the longer of the two lists. For example, with 3 new farms and 2 old ones,
        // Farms[2] is compared against an empty entity. With 1 new farm and 3 old ones, Farms[1]
        // and Farms[2] are compared against a blank form, whose seven default questions have null
        // responses.
        if (newModel.Farms.Count >= oldModel.Farms.Count)
        {
            int fieldIndex = 0;

            foreach (var newValue in newModel.Farms)
            {
                Zaldetor.Model.Projects.PDRP.ProjectRegionFarmAgProfile farm = fieldIndex < oldModel.Farms.Count ?
                    oldModel.Farms[fieldIndex] :
                    new Zaldetor.Model.Projects.PDRP.ProjectRegionFarmAgProfile();

                ProcessDifferences(formName, returnValue, fieldIndex, newValue, farm);

                fieldIndex++;
            }
        }
        else
        {
            int fieldIndex = 0;

            foreach (var oldValue in oldModel.Farms)
            {
                ProjectRegionFarmAgProfileFormModel farm = fieldIndex < newModel.Farms.Count ?
                    newModel.Farms[fieldIndex] :
                    new ProjectRegionFarmAgProfileFormModel();

                ProcessDifferences(formName, returnValue, fieldIndex, farm, oldValue);

                fieldIndex++;
            }
        }

        return returnValue;
    }

    /// <summary>
    /// Compares Region, OperationDetails, Summary and SoilType, then question responses by position
    /// rather than by text. Only the new farm's questions are looped over, so old questions past
    /// that count are not compared.
    /// </summary>
    private static void ProcessDifferences(
        string formName,
        List<Zaldetor.Model.Projects.PDRP.PDRPChangedProperty> model,
        int fieldIndex,
        ProjectRegionFarmAgProfileFormModel newValue,
        Zaldetor.Model.Projects.PDRP.ProjectRegionFarmAgProfile oldValue)
    {
        ChangeHistoryCommon.GetChangedProperty(
            model,
            newValue.Region,
            oldValue.Region,
            $"{formName}.Farms[{fieldIndex}].Region");

        ChangeHistoryCommon.GetChangedProperty(
            model,
            newValue.OperationDetails,
            oldValue.OperationDetails,
            $"{formName}.Farms[{fieldIndex}].OperationDetails");

        ChangeHistoryCommon.GetChangedProperty(
            model,
            newValue.Summary,
            oldValue.Summary,
            $"{formName}.Farms[{fieldIndex}].Summary");

        ChangeHistoryCommon.GetChangedProperty(
            model,
            newValue.SoilType,
            oldValue.SoilType,
            $"{formName}.Farms[{fieldIndex}].SoilType");

        int qIndex = 0;

        foreach (var q in newValue.Questions)
        {
            // When the old farm has fewer questions, the old response is passed as null.
            var oldQuestion = oldValue.Questions.Count > qIndex ? oldValue.Questions[qIndex] : null;

            ChangeHistoryCommon.GetChangedProperty(
                model,
                q.Response,
                oldQuestion?.Response,
                $"{formName}.Farms[{fieldIndex}].Questions[{qIndex}].Response");

            qIndex++;
        }
    }

    public class ProjectRegionRegenerativeAgProfileFluentValidator
        : AbstractValidator<ProjectRegionRegenerativeAgProfileFormModel>
    {
        public ProjectRegionRegenerativeAgProfileFluentValidator()
        {
            // Each farm gets the full farm rule set, so field errors come from the farm-level
            // validator.
            RuleForEach(x => x.Farms).SetValidator(new ProjectRegionFarmAgProfileFormModel.ProjectRegionFarmAgProfileFluentValidator());
        }

        /// <summary>
        /// Field-level hook that casts the object to this form type and returns the error messages
        /// for the named property, or an empty array when it is valid.
        /// </summary>
        public Func<object, string, Task<IEnumerable<string>>> ValidateValue =>
            async (model, propertyName) =>
            {
                var result = await ValidateAsync(
                    ValidationContext<ProjectRegionRegenerativeAgProfileFormModel>.CreateWithOptions(
                        (ProjectRegionRegenerativeAgProfileFormModel)model,
                        x => x.IncludeProperties(propertyName)));

                if (result.IsValid)
                    return Array.Empty<string>();

                return result.Errors.Select(e => e.ErrorMessage);
            };
    }

}
