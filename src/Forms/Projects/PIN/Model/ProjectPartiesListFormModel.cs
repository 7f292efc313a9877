/*
 * Converts a project's parties between the stored entity and a form model, validates the form, and
 * lists which party fields changed between an edited form and the stored list. The entity
 * constructor and ToDbEntity map each party in opposite directions. The nested validator checks
 * parties only when the list is not marked empty, and offers a delegate that validates one named
 * property. GetChangerHistory pairs parties by position and passes each field pair, with a path
 * string, to ChangeHistoryCommon, which appends the entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using FluentValidation.Internal;
using FluentValidation.Results;
using FluentValidation;
using Zaldetor.Model.Projects.PIN;
using Zaldetor.Model.Projects.PDRP;
using Zaldetor.Web.UI.Commons.Client.Forms.Projects.ChangeHistory;

namespace Zaldetor.Web.UI.Commons.Client.Forms.Projects.PIN.Model
{
    public class ProjectPartiesListFormModel
    {
        public List<ProjectRoleInformationFormModel> Parties { get; set; } = new List<ProjectRoleInformationFormModel>();
        /// <summary>
        /// When true, the validator skips every per-party rule; the value is carried unchanged to
        /// and from the entity.
        /// </summary>
        public bool Empty;
        public long UpdatedAt;
        
        public ProjectPartiesListFormModel() { }
        public ProjectPartiesListFormModel(ProjectPartiesList projectPartiesList)
        {
            // ConvertAll builds a new list, wrapping each stored party in its own form model.
            this.Parties = projectPartiesList.Parties.ConvertAll(p => new ProjectRoleInformationFormModel(p));
            this.Empty = projectPartiesList.Empty;
            this.UpdatedAt = projectPartiesList.UpdatedAt; 
        }

        public ProjectPartiesList ToDbEntity()
        {
            return new ProjectPartiesList()
            {
                Parties = this.Parties.ConvertAll(p => p.ToDbEntity()),
                Empty = this.Empty,
                UpdatedAt = this.UpdatedAt
            };
        }

        public class ProjectPartiesListFluentValidator : AbstractValidator<ProjectPartiesListFormModel>
        {
            public ProjectPartiesListFluentValidator()
            {
                // A list marked empty passes validation even if Parties still holds incomplete
                // entries, because no party rule runs.
                this.When(c => c.Empty == false, () =>
                {
                    this.RuleForEach(x => x.Parties).SetValidator(new ProjectRoleInformationFormModel.ProjectRoleInformationFluentValidator());
                });

            }

            /// <summary>
            /// The model arrives as object and is cast to this form type, so any other type throws
            /// InvalidCastException. IncludeProperties limits the run to rules for the named
            /// property, which suits validating one field at a time.
            /// </summary>
            public Func<object, string, Task<IEnumerable<string>>> ValidateValue => async (model, propertyName) =>
            {
                var result = await ((IValidator)this)
                    .ValidateAsync(ValidationContext<ProjectPartiesListFormModel>
                        .CreateWithOptions((ProjectPartiesListFormModel)model, x => x.IncludeProperties(propertyName)));

                if (result.IsValid)
                    return Array.Empty<string>();

                // One message is returned for each failure, so a property can yield several
                // strings.
                return result.Errors.Select(e => e.ErrorMessage);
            };
        }

        /// <summary>
        /// Parties are matched by index, and the loop runs over the longer list. A missing partner
        /// is replaced by a new empty object, so added parties are compared against a blank entity
        /// and removed ones against a blank form model. Example: 3 new and 2 old parties compare
        /// new[2] with a new ProjectRoleInformation. 1 new and 3 old compare indexes 1 and 2 with
        /// blank form models.
        /// </summary>
        public static List<PDRPChangedProperty> GetChangerHistory(string formName, ProjectPartiesListFormModel newModel, ProjectPartiesList oldModel)
        {
            List<PDRPChangedProperty> changeHistories = new List<PDRPChangedProperty>() { };

            // Equal counts take this branch, so every party is compared with the stored party at
            // the same index.
            if (newModel.Parties.Count >= oldModel.Parties.Count)
            {
                int index = 0;

                foreach (var parties in newModel.Parties)
                {
                    var partiesOld = index < oldModel.Parties.Count ? oldModel.Parties[index] : new ProjectRoleInformation();

                    ChangeHistoryCommon.GetChangedProperty(changeHistories, parties.Name, partiesOld.Name, $"{formName}.Parties[{index}].Name");
                    // The new phone goes through ToDbEntity and is trimmed before comparison, so
                    // it is compared in stored form. The old phone and the other fields are
                    // compared as they are.
                    ChangeHistoryCommon.GetChangedProperty(changeHistories, parties.ToDbEntity().Phone.Trim(), partiesOld.Phone, $"{formName}.Parties[{index}].Phone");
                    ChangeHistoryCommon.GetChangedProperty(changeHistories, parties.Email, partiesOld.Email, $"{formName}.Parties[{index}].Email");
                    // The file comparison takes both the new id and its path, but only the old id.
                    ChangeHistoryCommon.GetChangedPropertyForFile(changeHistories, parties.GovernmentId, parties.GovernmentIdPath, partiesOld.GovernmentId, $"{formName}.Parties[{index}].GovernmentId");

                    // The form keeps the address as flat fields while the entity nests them under
                    // Address; the change paths follow the entity layout.
                    ChangeHistoryCommon.GetChangedProperty(changeHistories, parties.AddressLine1, partiesOld.Address.Line1, $"{formName}.Parties[{index}].Address.Line1");
                    ChangeHistoryCommon.GetChangedProperty(changeHistories, parties.AddressLine2, partiesOld.Address.Line2, $"{formName}.Parties[{index}].Address.Line2");
                    ChangeHistoryCommon.GetChangedProperty(changeHistories, parties.City, partiesOld.Address.City, $"{formName}.Parties[{index}].Address.City");
                    ChangeHistoryCommon.GetChangedProperty(changeHistories, parties.State, partiesOld.Address.State, $"{formName}.Parties[{index}].Address.State");
                    ChangeHistoryCommon.GetChangedProperty(changeHistories, parties.Country, partiesOld.Address.Country, $"{formName}.Parties[{index}].Address.Country");
                    ChangeHistoryCommon.GetChangedProperty(changeHistories, parties.PostalCode, partiesOld.Address.PostalCode, $"{formName}.Parties[{index}].Address.PostalCode");

                    index++;
                }
            }
            else if (newModel.Parties.Count < oldModel.Parties.Count)
            {
                int index = 0;

                foreach (var partiesOld in oldModel.Parties)
                {
                    // Indexes past the end of the new list use a blank form model, so each field
                    // of a removed party is compared against blank values.
                    var parties = index < newModel.Parties.Count ? newModel.Parties[index] : new ProjectRoleInformationFormModel();

                    ChangeHistoryCommon.GetChangedProperty(changeHistories, parties.Name, partiesOld.Name, $"{formName}.Parties[{index}].Name");
                    ChangeHistoryCommon.GetChangedProperty(changeHistories, parties.ToDbEntity().Phone.Trim(), partiesOld.Phone, $"{formName}.Parties[{index}].Phone");
                    ChangeHistoryCommon.GetChangedProperty(changeHistories, parties.Email, partiesOld.Email, $"{formName}.Parties[{index}].Email");
                    ChangeHistoryCommon.GetChangedPropertyForFile(changeHistories, parties.GovernmentId, parties.GovernmentIdPath, partiesOld.GovernmentId, $"{formName}.Parties[{index}].GovernmentId");

                    ChangeHistoryCommon.GetChangedProperty(changeHistories, parties.AddressLine1, partiesOld.Address.Line1, $"{formName}.Parties[{index}].Address.Line1");
                    ChangeHistoryCommon.GetChangedProperty(changeHistories, parties.AddressLine2, partiesOld.Address.Line2, $"{formName}.Parties[{index}].Address.Line2");
                    ChangeHistoryCommon.GetChangedProperty(changeHistories, parties.City, partiesOld.Address.City, $"{formName}.Parties[{index}].Address.City");
                    ChangeHistoryCommon.GetChangedProperty(changeHistories, parties.State, partiesOld.Address.State, $"{formName}.Parties[{index}].Address.State");
                    ChangeHistoryCommon.GetChangedProperty(changeHistories, parties.Country, partiesOld.Address.Country, $"{formName}.Parties[{index}].Address.Country");
                    ChangeHistoryCommon.GetChangedProperty(changeHistories, parties.PostalCode, partiesOld.Address.PostalCode, $"{formName}.Parties[{index}].Address.PostalCode");

                    index++;
                }
            }

            return changeHistories;
        }


    }

}
