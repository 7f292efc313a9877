/*
 * Holds an editable copy of a project activity monitoring record as a list of entry rows, and
 * converts it to and from the ProjectActivityMonitoring entity. The entity constructor loads the
 * form, ToDbEntity builds a new entity from it, and GetChangerHistory compares an edited form with
 * a stored entity row by row, passing each field pair to ChangeHistoryCommon to fill a
 * PDRPChangedProperty list. The nested validator checks every row with the entry validator and
 * offers a per-property callback that returns error messages.
 */
using Zaldetor.Model.Projects.PDRP;
using Zaldetor.Model.Projects.PIN;
using Zaldetor.Web.UI.Commons.Client.Forms.Projects.ChangeHistory;
using FluentValidation;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;


namespace Zaldetor.Web.UI.Commons.Client.Forms.Projects.PDRP.Model;

public class ProjectActivityMonitoringFormModel
{
    /// <summary>
    /// Copied unchanged in both directions; no code here ever sets it on its own.
    /// </summary>
    public long UpdatedAt { get; set; }

    /// <summary>
    /// A public field rather than a property. It starts as an empty list, so a form made with the
    /// parameterless constructor has no rows and can be added to without a null check.
    /// </summary>
    public List<ProjectActivityMonitoringEntryFormModel> Entries = new List<ProjectActivityMonitoringEntryFormModel>();

    public ProjectActivityMonitoringFormModel()
    { }

    public ProjectActivityMonitoringFormModel(ProjectActivityMonitoring projectActivityMonitoringEntry)
    {
        UpdatedAt = projectActivityMonitoringEntry.UpdatedAt;
        // Each stored entry is wrapped in its own form model, replacing the empty starting list.
        Entries = projectActivityMonitoringEntry.Entries.ConvertAll(p => new ProjectActivityMonitoringEntryFormModel(p));
    }

    public ProjectActivityMonitoring ToDbEntity()
    {
        var result = new ProjectActivityMonitoring();
        result.UpdatedAt = UpdatedAt;
        // ConvertAll creates a new list, so adding or removing rows on the returned entity leaves
        // Entries untouched.
        result.Entries = Entries.ConvertAll(g => new ProjectActivityMonitoringEntry()
        {
            ProjectActivity = g.ProjectActivity,
            Parameters = g.Parameters,
            DataSource = g.DataSource,
            DataUnit = g.DataUnit,
            QaQcProcedures = g.QaQcProcedures,
            MonitoringFrequency = g.MonitoringFrequency,
            Comments = g.Comments
        });

        return result;
    }
    public static List<PDRPChangedProperty> GetChangerHistory(string formName, ProjectActivityMonitoringFormModel newModel, ProjectActivityMonitoring oldModel)
    {
        var result = new List<PDRPChangedProperty>();

        // Rows are paired by index, and the loop runs over the longer list so that every index is
        // visited. Equal counts take this branch.
        if (newModel.Entries.Count >= oldModel.Entries.Count)
        {
            var counter = 0;
            foreach (var entry in newModel.Entries)
            {
                // A row with no old counterpart is compared with a blank entry. For example, with
                // 3 new rows and 2 old ones, index 2 is compared against new
                // ProjectActivityMonitoringEntry().
                var oldEntry = counter < oldModel.Entries.Count
                    ? oldModel.Entries[counter]
                    : new ProjectActivityMonitoringEntry();
                ProcessDifferences(entry, oldEntry, formName, counter, result);

                counter++;
            }
        }
        else
        {
            var counter = 0;
            // The old list is longer here. With 3 old rows and 1 new row, indices 1 and 2 are
            // compared against blank form entries. The argument order stays (new, old) in both
            // branches.
            foreach (var entry in oldModel.Entries)
            {
                var newEntry = counter < newModel.Entries.Count
                    ? newModel.Entries[counter]
                    : new ProjectActivityMonitoringEntryFormModel();
                ProcessDifferences(newEntry, entry, formName, counter, result);

                counter++;
            }
        }

        return result;
    }

    /// <summary>
    /// Passes seven fields to ChangeHistoryCommon.GetChangedProperty, each with a path built from
    /// the shared index. For formName "Monitoring" and i = 1, the DataUnit path is
    /// "Monitoring.Entries[1].DataUnit".
    /// </summary>
    private static void ProcessDifferences(ProjectActivityMonitoringEntryFormModel newValue, ProjectActivityMonitoringEntry oldValue, string formName, int i, List<PDRPChangedProperty> model)
    {
        ChangeHistoryCommon.GetChangedProperty(model, newValue.Parameters, oldValue.Parameters, $"{formName}.Entries[{i}].Parameters");
        ChangeHistoryCommon.GetChangedProperty(model, newValue.ProjectActivity, oldValue.ProjectActivity, $"{formName}.Entries[{i}].ProjectActivity");
        ChangeHistoryCommon.GetChangedProperty(model, newValue.MonitoringFrequency, oldValue.MonitoringFrequency, $"{formName}.Entries[{i}].MonitoringFrequency");
        ChangeHistoryCommon.GetChangedProperty(model, newValue.DataSource, oldValue.DataSource, $"{formName}.Entries[{i}].DataSource");
        ChangeHistoryCommon.GetChangedProperty(model, newValue.DataUnit, oldValue.DataUnit, $"{formName}.Entries[{i}].DataUnit");
        ChangeHistoryCommon.GetChangedProperty(model, newValue.QaQcProcedures, oldValue.QaQcProcedures, $"{formName}.Entries[{i}].QaQcProcedures");
        ChangeHistoryCommon.GetChangedProperty(model, newValue.Comments, oldValue.Comments, $"{formName}.Entries[{i}].Comments");
    }

    public class ProjectActivityMonitoringFluentValidator : AbstractValidator<ProjectActivityMonitoringFormModel>
    {
        public ProjectActivityMonitoringFluentValidator()
        {
            // Each row is checked by the entry validator, so errors are reported per row.
            RuleForEach(x => x.Entries).SetValidator(new ProjectActivityMonitoringEntryFormModel.ProjectActivityMonitoringEntryFluentValidator());
        }

        /// <summary>
        /// Casts the object to this form model, which throws if it is any other type.
        /// IncludeProperties limits the run to rules for propertyName. The callback returns an
        /// empty array when valid, otherwise the error messages.
        /// </summary>
        public Func<object, string, Task<IEnumerable<string>>> ValidateValue => async (model, propertyName) =>
        {
            var result = await ValidateAsync(ValidationContext<ProjectActivityMonitoringFormModel>.CreateWithOptions((ProjectActivityMonitoringFormModel)model, x => x.IncludeProperties(propertyName)));
            if (result.IsValid)
            {
                return Array.Empty<string>();
            }

            return result.Errors.Select(e => e.ErrorMessage);
        };
    }
}
