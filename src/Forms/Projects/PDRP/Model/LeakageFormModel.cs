/*
 * Wraps a list of leakage entry form models with an UpdatedAt stamp, converts it to and from the
 * Leakage entity, validates every entry through the entry validator, and builds a change history
 * by comparing an edited form with the stored entity. GetChangerHistory pairs the two entry lists
 * by position and hands each pair to ProcessDifferences, which names each compared field with a
 * path such as Leakage.Entries[1].Name.
 */
using Zaldetor.Model.Projects.PIN;
using Zaldetor.Web.UI.Commons.Client.Forms.Projects.ChangeHistory;
using FluentValidation;
using Zaldetor.Model.Projects.PDRP;
using PDRPChangedProperty = Zaldetor.Model.Projects.PDRP.PDRPChangedProperty;

namespace Zaldetor.Web.UI.Commons.Client.Forms.Projects.PDRP.Model;

public class LeakageFormModel
{
    public long UpdatedAt { get; set; }
    /// <summary>
    /// A public field initialised to an empty list, so a form built with the parameterless
    /// constructor can be filled and validated without a null check.
    /// </summary>
    public List<LeakageEntryFormModel> Entries = new();


    public LeakageFormModel()
    {
    }

    public LeakageFormModel(Leakage leakageEntry)
    {
        // UpdatedAt is copied through in both directions and is not part of the change history.
        UpdatedAt = leakageEntry.UpdatedAt;
        // ConvertAll builds a new list, so edits to the form entries leave the entity's list
        // untouched; a null Entries throws.
        Entries = leakageEntry.Entries.ConvertAll(p => new LeakageEntryFormModel(p));
    }

    public Leakage ToDbEntity()
    {
        var model = new Leakage();
        model.UpdatedAt = UpdatedAt;
        model.Entries = Entries.ConvertAll(g => g.ToDbEntity());
        return model;
    }

    //Validator
    public class LeakageFluentValidator : AbstractValidator
        <LeakageFormModel>
    {
        public Func<object, string, Task<IEnumerable<string>>> ValidateValue => async (model, propertyName) =>
        {
            var result = await ValidateAsync(ValidationContext<LeakageFormModel>.CreateWithOptions(
                (LeakageFormModel)model, x => x.IncludeProperties(propertyName)));
            if (result.IsValid)
                return Array.Empty<string>();
            return result.Errors.Select(e => e.ErrorMessage);
        };

        public LeakageFluentValidator()
        {
            // One invalid entry makes the whole form invalid.
            RuleForEach(x => x.Entries)
                .SetValidator(new LeakageEntryFormModel.LeakageEntryFluentValidator());
        }
    }

    public static List<PDRPChangedProperty> GetChangerHistory(string formName, LeakageFormModel newModel,
        Leakage oldModel)
    {
        var model = new List<PDRPChangedProperty>();
        // Walks the longer list and pads the shorter side with a blank entry. Example: 3 new and 2
        // old compare indexes 0 and 1 pairwise and index 2 against a new LeakageEntry(). Pairing
        // is by position, so deleting the first entry shifts every later comparison by one.
        if (newModel.Entries.Count >= oldModel.Entries.Count)
        {
            var j = 0;
            foreach (var newItem in newModel.Entries)
            {
                var oldItem = j < oldModel.Entries.Count ? oldModel.Entries[j] : new LeakageEntry();
                ProcessDifferences(newItem, oldItem, formName, j, model);
                j++;
            }
        }
        else
        {
            var j = 0;
            foreach (var oldItem in oldModel.Entries)
            {
                var newItem = j < newModel.Entries.Count ? newModel.Entries[j] : new LeakageEntryFormModel();
                ProcessDifferences(newItem, oldItem, formName, j, model);
                j++;
            }
        }

        return model;
    }

    /// <summary>
    /// Compares eight fields of one pair; each call receives the shared list from
    /// GetChangerHistory.
    /// </summary>
    private static void ProcessDifferences(LeakageEntryFormModel newValue, LeakageEntry oldValue, string formName,
        int i,
        List<PDRPChangedProperty> model)
    {
        ChangeHistoryCommon.GetChangedProperty(model, newValue.Name, oldValue.Name,
            $"{formName}.Entries[{i}].Name");
        ChangeHistoryCommon.GetChangedProperty(model, newValue.DataUnit, oldValue.DataUnit,
            $"{formName}.Entries[{i}].DataUnit");
        ChangeHistoryCommon.GetChangedProperty(model, newValue.DataSource, oldValue.DataSource,
            $"{formName}.Entries[{i}].DataSource");
        ChangeHistoryCommon.GetChangedProperty(model, newValue.QaQcProcedures, oldValue.QaQcProcedures,
            $"{formName}.Entries[{i}].QaQcProcedures");
        ChangeHistoryCommon.GetChangedProperty(model, newValue.PurposeOfData, oldValue.PurposeOfData,
            $"{formName}.Entries[{i}].PurposeOfData");
        ChangeHistoryCommon.GetChangedProperty(model, newValue.MonitoringFrequency, oldValue.MonitoringFrequency,
            $"{formName}.Entries[{i}].MonitoringFrequency");
        ChangeHistoryCommon.GetChangedProperty(model, newValue.Comments, oldValue.Comments,
            $"{formName}.Entries[{i}].Comments");
        ChangeHistoryCommon.GetChangedProperty(model, newValue.Parameters, oldValue.Parameters,
            $"{formName}.Entries[{i}].Parameters");
    }
}
