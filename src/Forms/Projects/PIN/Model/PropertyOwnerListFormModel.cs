/*
 * Converts a stored property owner list into an editable form model and back, validates it, and
 * lists the field-level differences between an edited form and the stored list. The constructor
 * maps each stored party through ProjectPartyInformationFormModel, and ToDbEntity maps each one
 * back. Both directions copy Empty and UpdatedAt unchanged. GetChangerHistory pairs old and new
 * parties by position and passes each field pair to ChangeHistoryCommon under a path such as
 * "Form.Parties[0].Name".
 */
using Zaldetor.Model.Projects.PDRP;
using Zaldetor.Model.Projects.PIN;
using Zaldetor.Web.UI.Commons.Client.Forms.Projects.ChangeHistory;
using FluentValidation;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Zaldetor.Web.UI.Commons.Client.Forms.Projects.PIN.Model
{
    public class PropertyOwnerListFormModel
    {
        public List<ProjectPartyInformationFormModel> Parties { get; set; } = new();
        /// <summary>
        /// The validator accepts this flag in place of a party list. It is only checked when the
        /// list has no parties.
        /// </summary>
        public bool Empty;
        /// <summary>
        /// UpdatedAt is copied in from the stored list and out again without change; nothing in
        /// this class sets it.
        /// </summary>
        public long UpdatedAt;

        public PropertyOwnerListFormModel()
        {
        }

        /// <summary>
        /// The stored list's Parties must be non-null, because ConvertAll is called on it directly.
        /// </summary>
        public PropertyOwnerListFormModel(Zaldetor.Model.Projects.PIN.PropertyOwnerList propertyOwnerList)
        {
            Parties = propertyOwnerList.Parties.ConvertAll<ProjectPartyInformationFormModel>(p => new ProjectPartyInformationFormModel(p));
            Empty = propertyOwnerList.Empty;
            UpdatedAt = propertyOwnerList.UpdatedAt;
        }

        public Zaldetor.Model.Projects.PIN.PropertyOwnerList ToDbEntity()
        {
            return new Zaldetor.Model.Projects.PIN.PropertyOwnerList()
            {
                Parties = Parties.ConvertAll<ProjectPartyInformation>(p => p.ToDbEntity()),
                Empty = Empty,
                UpdatedAt = UpdatedAt
            };
        }

        public class PropertyOwnerListFluentValidator : AbstractValidator<PropertyOwnerListFormModel>
        {
            public PropertyOwnerListFluentValidator()
            {
                // If there are no parties, Empty must be true. With 0 parties and Empty false the
                // rule fails. With 2 parties it passes whatever Empty holds.
                RuleFor(x => x.Empty)
                    .Must((PropertyOwnerListFormModel model, bool empty) =>
                    {
                        return model.Parties.Count <= 0 ? empty : true;
                    })
                    .WithMessage("Please, either add a Property Owner or tick the \"Same as the Project Owner\" checkbox.");

                // Each party is checked with the party validator, so a bad email in one owner
                // fails the whole list.
                RuleForEach(x => x.Parties)
                    .SetValidator(new ProjectPartyInformationFormModel.ProjectPartyInformationFluentValidator());
            }

            /// <summary>
            /// Validates a single named property for field-level feedback. The model is cast to
            /// PropertyOwnerListFormModel, so passing any other type throws. It returns an empty
            /// array when valid and the error messages otherwise.
            /// </summary>
            public Func<object, string, Task<IEnumerable<string>>> ValidateValue => async (model, propertyName) =>
            {
                var result = await ValidateAsync(ValidationContext<PropertyOwnerListFormModel>.CreateWithOptions((PropertyOwnerListFormModel)model, x => x.IncludeProperties(propertyName)));
                if (result.IsValid)
                    return Array.Empty<string>();
                return result.Errors.Select(e => e.ErrorMessage);
            };
        }

        /// <summary>
        /// Walks the longer of the two lists and compares parties at the same index. When one side
        /// has no party at an index, a blank object stands in. For example, with 3 old parties and
        /// 1 new one, indices 1 and 2 are compared against a blank form model, so the removed
        /// owners show up as fields changed to blank.
        /// </summary>
        public static List<PDRPChangedProperty> GetChangerHistory(string formName, PropertyOwnerListFormModel newModel, PropertyOwnerList oldModel)
        {
            List<PDRPChangedProperty> changeHistory = new();

            // Equal counts take this branch. Added parties at indices past the old list's end are
            // compared against a new, blank ProjectPartyInformation.
            if (newModel.Parties.Count >= oldModel.Parties.Count)
            {
                int index = 0;
                foreach (var newParty in newModel.Parties)
                {
                    var oldParty = index < oldModel.Parties.Count ? oldModel.Parties[index] : new ProjectPartyInformation();
                    ChangeHistoryCommon.GetChangedProperty(changeHistory, newParty.Name, oldParty.Name, $"{formName}.Parties[{index}].Name");
                    // The new phone is read from the converted entity and trimmed, so it is
                    // compared in its stored shape rather than as the raw form fields.
                    ChangeHistoryCommon.GetChangedProperty(changeHistory, newParty.ToDbEntity().Phone.Trim(), oldParty.Phone, $"{formName}.Parties[{index}].Phone");
                    ChangeHistoryCommon.GetChangedProperty(changeHistory, newParty.Email, oldParty.Email, $"{formName}.Parties[{index}].Email");
                    // File changes are judged from the new party's GovernmentId and its path
                    // against only the old GovernmentId.
                    ChangeHistoryCommon.GetChangedPropertyForFile(changeHistory, newParty.GovernmentId, newParty.GovernmentIdPath, oldParty.GovernmentId, $"{formName}.Parties[{index}].GovernmentId");
                    ChangeHistoryCommon.GetChangedProperty(changeHistory, newParty.AddressLine1, oldParty.Address.Line1, $"{formName}.Parties[{index}].Address.Line1");
                    ChangeHistoryCommon.GetChangedProperty(changeHistory, newParty.AddressLine2, oldParty.Address.Line2, $"{formName}.Parties[{index}].Address.Line2");
                    ChangeHistoryCommon.GetChangedProperty(changeHistory, newParty.City, oldParty.Address.City, $"{formName}.Parties[{index}].Address.City");
                    ChangeHistoryCommon.GetChangedProperty(changeHistory, newParty.State, oldParty.Address.State, $"{formName}.Parties[{index}].Address.State");
                    ChangeHistoryCommon.GetChangedProperty(changeHistory, newParty.Country, oldParty.Address.Country, $"{formName}.Parties[{index}].Address.Country");
                    ChangeHistoryCommon.GetChangedProperty(changeHistory, newParty.PostalCode, oldParty.Address.PostalCode, $"{formName}.Parties[{index}].Address.PostalCode");
                    index++;
                }
            }
            else if (newModel.Parties.Count < oldModel.Parties.Count)
            {
                int index = 0;
                foreach (var oldParty in oldModel.Parties)
                {
                    // A missing new party becomes a blank form model, and its ToDbEntity phone is
                    // still trimmed on the next line.
                    var newParty = index < newModel.Parties.Count ? newModel.Parties[index] : new ProjectPartyInformationFormModel();
                    ChangeHistoryCommon.GetChangedProperty(changeHistory, newParty.Name, oldParty.Name, $"{formName}.Parties[{index}].Name");
                    ChangeHistoryCommon.GetChangedProperty(changeHistory, newParty.ToDbEntity().Phone.Trim(), oldParty.Phone, $"{formName}.Parties[{index}].Phone");
                    ChangeHistoryCommon.GetChangedProperty(changeHistory, newParty.Email, oldParty.Email, $"{formName}.Parties[{index}].Email");
                    ChangeHistoryCommon.GetChangedPropertyForFile(changeHistory, newParty.GovernmentId, newParty.GovernmentIdPath, oldParty.GovernmentId, $"{formName}.Parties[{index}].GovernmentId");
                    ChangeHistoryCommon.GetChangedProperty(changeHistory, newParty.AddressLine1, oldParty.Address.Line1, $"{formName}.Parties[{index}].Address.Line1");
                    ChangeHistoryCommon.GetChangedProperty(changeHistory, newParty.AddressLine2, oldParty.Address.Line2, $"{formName}.Parties[{index}].Address.Line2");
                    ChangeHistoryCommon.GetChangedProperty(changeHistory, newParty.City, oldParty.Address.City, $"{formName}.Parties[{index}].Address.City");
                    ChangeHistoryCommon.GetChangedProperty(changeHistory, newParty.State, oldParty.Address.State, $"{formName}.Parties[{index}].Address.State");
                    ChangeHistoryCommon.GetChangedProperty(changeHistory, newParty.Country, oldParty.Address.Country, $"{formName}.Parties[{index}].Address.Country");
                    ChangeHistoryCommon.GetChangedProperty(changeHistory, newParty.PostalCode, oldParty.Address.PostalCode, $"{formName}.Parties[{index}].Address.PostalCode");
                    index++;
                }
            }

            return changeHistory;
        }
    }
}
