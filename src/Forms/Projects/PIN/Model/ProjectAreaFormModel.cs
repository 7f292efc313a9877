/*
 * Holds one project area while it is edited in a component form: the constructor fills it from a
 * stored ProjectArea, and ToDbEntity builds a new ProjectArea from the edited values. Two nested
 * FluentValidation validators check the ownership step and the boundaries step. Each validator
 * exposes ValidateValue so a form can validate one property at a time. The static
 * GetChangerHistory methods compare the edited model with the stored entity and collect
 * PDRPChangedProperty entries through ChangeHistoryCommon. Fields and boundary entries are paired
 * by list position, and each entry is keyed by a path such as "form.Fields[1].Excluded[0].Area".
 */
using FluentValidation;
using Microsoft.AspNetCore.Components.Forms;
using Zaldetor.Model.Projects;
using Zaldetor.Model.Projects.PDRP;
using Zaldetor.Web.UI.Commons.Client.Forms.Projects.ChangeHistory;

namespace Zaldetor.Web.UI.Commons.Client.Forms.Projects.PIN.Model
{
    public class ProjectAreaFormModel
    {
        public ProjectAreaFormModel()
        {
        }

        /// <summary>
        /// Copies the entity's values one by one. BoundariesFile and OwnershipDocumentsFilePath are
        /// not filled here, so BoundariesFile stays null and the path list stays empty.
        /// </summary>
        public ProjectAreaFormModel(ProjectArea projectArea)
        {
            Name = projectArea.Name;
            TotalArea = projectArea.TotalArea;
            DisplayUnit = projectArea.DisplayUnit;
            BoundariesFilePath = projectArea.Boundaries;
            BoundariesUploadedAt = projectArea.BoundariesUploadedAt;
            OwnershipUpdatedAt = projectArea.OwnershipUpdatedAt;
            OwnershipStatus = projectArea.OwnershipStatus;
            BoundariesUpdatedAt = projectArea.BoundariesUpdatedAt;
            BoundariesStatus = projectArea.BoundariesStatus;
            // DisplayUnit must already be set above, because every field form model is built with
            // it.
            Fields = projectArea.Fields.ConvertAll(p => new ProjectAreaFieldFormModel(p, DisplayUnit));
        }
        public string Name { get; set; } = "";

        public double TotalArea { get; set; }

        public string DisplayUnit { get; set; } = "";
        /// <summary>
        /// A file picked in the browser. Only BoundariesFilePath is written back by ToDbEntity.
        /// This file is read only where other code uses it.
        /// </summary>
        public IBrowserFile? BoundariesFile { get; set; }
        public string BoundariesFilePath { get; set; } = "";
        /// <summary>
        /// This list is neither read from the entity in the constructor nor written to it in
        /// ToDbEntity.
        /// </summary>
        public List<string> OwnershipDocumentsFilePath { get; set; } = new List<string>();

        public long BoundariesUploadedAt { get; set; }
        public long OwnershipUpdatedAt { get; set; }
        /// <summary>
        /// OwnershipStatus and BoundariesStatus have no initializer, so they are null after the
        /// parameterless constructor.
        /// </summary>
        public string OwnershipStatus { get; set; }
        public long BoundariesUpdatedAt { get; set; }
        public string BoundariesStatus { get; set; }

        public List<ProjectAreaFieldFormModel> Fields { get; set; } = new List<ProjectAreaFieldFormModel>();

        /// <summary>
        /// Mirrors the copying constructor. BoundariesFilePath goes into Boundaries, and each field
        /// converts itself through its own ToDbEntity. Selected browser files are not carried over.
        /// </summary>
        public ProjectArea ToDbEntity()
        {
            return new ProjectArea()
            {
                Name = Name,
                TotalArea = TotalArea,
                DisplayUnit = DisplayUnit,
                Boundaries = BoundariesFilePath,
                BoundariesUploadedAt = BoundariesUploadedAt,
                OwnershipUpdatedAt = OwnershipUpdatedAt,
                OwnershipStatus = OwnershipStatus,
                BoundariesUpdatedAt = BoundariesUpdatedAt,
                BoundariesStatus = BoundariesStatus,
                Fields = Fields.ConvertAll(p => p.ToDbEntity())
            };
        }
        /// <summary>
        /// Validates the ownership step: the area Name, then every entry in Fields through the
        /// field-level ownership validator.
        /// </summary>
        public class ProjectAreaOwnershipFluentValidator : AbstractValidator<ProjectAreaFormModel>
        {
            public ProjectAreaOwnershipFluentValidator()
            {
                // The pattern allows ASCII letters, digits, whitespace and any Unicode punctuation
                // (\p{P}). For example, "Oak Farm, Ltd." passes, while "Ab" fails only the 3–100
                // length rule. Unless a stopping cascade mode is configured, an empty name fails
                // all three rules and reports all three messages.
                RuleFor(x => x.Name).NotEmpty().WithMessage("Farm/Ranch name is required.")
                    .Matches(@"^[a-zA-Z0-9\s\p{P}]+$").WithMessage("Farm/Ranch name can contain only Latin characters, numbers, and whitespaces.")
                    .Length(3, 100).WithMessage("Farm/Ranch name  must contain at least 3 characters and a maximum of 100 characters.");

                RuleForEach(x => x.Fields).SetValidator(new ProjectAreaFieldFormModel.ProjectAreaOwnershipFieldFluentValidator());
            }

            /// <summary>
            /// A property getter that returns a new delegate on each access. The delegate casts the
            /// object to ProjectAreaFormModel, so any other type throws. IncludeProperties
            /// restricts the run to the rules for propertyName, and the delegate returns an empty
            /// array when those rules pass.
            /// </summary>
            public Func<object, string, Task<IEnumerable<string>>> ValidateValue => async (model, propertyName) =>
            {
                var result = await ValidateAsync(ValidationContext<ProjectAreaFormModel>.CreateWithOptions((ProjectAreaFormModel)model, x => x.IncludeProperties(propertyName)));
                if (result.IsValid)
                    return Array.Empty<string>();
                return result.Errors.Select(e => e.ErrorMessage);
            };
        }

        public class ProjectAreaBoundariesFluentValidator : AbstractValidator<ProjectAreaFormModel>
        {
            public ProjectAreaBoundariesFluentValidator()
            {
                // This pattern is narrower than the ownership one. It allows only ASCII letters,
                // digits, whitespace, underscore, comma and slash. For example, "North Field 2"
                // passes, but "Field-A" fails because of the hyphen.
                RuleFor(x => x.Name).NotEmpty().WithMessage("Name is required.")
                    .Matches(@"^[0-9a-zA-Z\s_,/]+$").WithMessage("Name must contain only digits, lowercase and uppercase Latin letters and whitespaces.")
                    .Length(3, 100).WithMessage("Name must contain at least 3 characters and a maximum of 100 characters.");

                // For a double, NotEmpty rejects the default 0. GreaterThan(0) also rejects
                // negative values, so 0 breaks both rules while -5 breaks only the second.
                RuleFor(x => x.TotalArea).NotEmpty().WithMessage("Total area is required.")
                    .GreaterThan(0).WithMessage("Total area must be greater than 0.");

                RuleForEach(x => x.Fields).SetValidator(new ProjectAreaFieldFormModel.ProjectAreaBoundariesFieldFluentValidator());
            }

            public Func<object, string, Task<IEnumerable<string>>> ValidateValue => async (model, propertyName) =>
            {
                // Same partial validation as the ownership validator's ValidateValue, run against
                // the boundaries rules.
                var result = await ValidateAsync(ValidationContext<ProjectAreaFormModel>.CreateWithOptions((ProjectAreaFormModel)model, x => x.IncludeProperties(propertyName)));
                if (result.IsValid)
                    return Array.Empty<string>();

                return result.Errors.Select(e => e.ErrorMessage);
            };
        }

        /// <summary>
        /// Records changes made in the ownership step. Name, DisplayUnit and TotalArea are compared
        /// first, then fields by position. The loop runs over the longer of the two lists, so
        /// fields that were added or removed are still visited.
        /// </summary>
        public static List<PDRPChangedProperty> GetChangerHistoryProjectAreaOwnership(string formName, ProjectAreaFormModel newModel, ProjectArea oldModel)
        {
            List<PDRPChangedProperty> model = new List<PDRPChangedProperty>();

            ChangeHistoryCommon.GetChangedProperty(model, newModel.Name, oldModel.Name, formName + ".Name");
            ChangeHistoryCommon.GetChangedProperty(model, newModel.DisplayUnit, oldModel.DisplayUnit, formName + ".DisplayUnit");
            ChangeHistoryCommon.GetChangedPropertyForDouble(model, newModel.TotalArea, oldModel.TotalArea, formName + ".TotalArea");

            if (newModel.Fields.Count >= oldModel.Fields.Count)
            {
                var index = 0;
                foreach (var item in newModel.Fields)
                {
                    // When the edited list is longer, for example 3 new fields against 2 old ones,
                    // index 2 is compared with a freshly constructed ProjectAreaField holding
                    // default values.
                    var projectAreaField = index < oldModel.Fields.Count ? oldModel.Fields[index] : new ProjectAreaField();
                    ChangeHistoryCommon.GetChangedProperty(model, item.FieldName, projectAreaField.Name, $"{formName}.Fields[{index}].FieldName");
                    ChangeHistoryCommon.GetChangedPropertyForDouble(model, item.ReportedArea, projectAreaField.ReportedArea, $"{formName}.Fields[{index}].ReportedArea");

                    // The file comparison receives both the newly selected file and the stored
                    // path from the form side, plus the stored document value from the entity.
                    ChangeHistoryCommon.GetChangedPropertyForFile(model, item.OwnershipDocumentsFile, item.OwnershipDocumentsFilePath, projectAreaField.OwnershipDocuments, $"{formName}.Fields[{index}].OwnershipDocuments");
                    ChangeHistoryCommon.GetChangedPropertyForFile(model, item.PermissionDocumentsFile, item.PermissionDocumentsFilePath, projectAreaField.PermissionDocument, $"{formName}.Fields[{index}].PermissionDocument");
                    index++;
                }
            }
            else
            {
                // Here the stored list is longer. The arguments keep the edited value first and
                // the stored value second, so a removed field is passed as a blank
                // ProjectAreaFieldFormModel against its old values.
                var index = 0;
                foreach (var item in oldModel.Fields)
                {
                    var projectAreaField = index < newModel.Fields.Count ? newModel.Fields[index] : new ProjectAreaFieldFormModel();
                    ChangeHistoryCommon.GetChangedProperty(model, projectAreaField.FieldName, item.Name, $"{formName}.Fields[{index}].FieldName");
                    ChangeHistoryCommon.GetChangedPropertyForDouble(model, projectAreaField.ReportedArea, item.ReportedArea, $"{formName}.Fields[{index}].ReportedArea");
                    ChangeHistoryCommon.GetChangedPropertyForFile(model, projectAreaField.OwnershipDocumentsFile, projectAreaField.OwnershipDocumentsFilePath, item.OwnershipDocuments, $"{formName}.Fields[{index}].OwnershipDocuments");
                    ChangeHistoryCommon.GetChangedPropertyForFile(model, projectAreaField.PermissionDocumentsFile, projectAreaField.PermissionDocumentsFilePath, item.PermissionDocument, $"{formName}.Fields[{index}].PermissionDocument");
                    index++;
                }
            }

            return model;
        }
        /// <summary>
        /// Records changes made in the boundaries step. ComputedArea is compared instead of
        /// ReportedArea. The per-field Boundaries and Excluded lists are handed to
        /// ProcessBoundariesDifferences instead of comparing documents.
        /// </summary>
        public static List<PDRPChangedProperty> GetChangerHistoryProjectAreaBoundaries(string formName, ProjectAreaFormModel newModel, ProjectArea oldModel)
        {
            List<PDRPChangedProperty> model = new List<PDRPChangedProperty>();

            ChangeHistoryCommon.GetChangedProperty(model, newModel.Name, oldModel.Name, formName + ".Name");
            ChangeHistoryCommon.GetChangedPropertyForDouble(model, newModel.TotalArea, oldModel.TotalArea, formName + ".TotalArea");
            ChangeHistoryCommon.GetChangedProperty(model, newModel.DisplayUnit, oldModel.DisplayUnit, formName + ".DisplayUnit");


            if (newModel.Fields.Count >= oldModel.Fields.Count)
            {
                var index = 0;
                foreach (var item in newModel.Fields)
                {
                    var projectAreaField = index < oldModel.Fields.Count ? oldModel.Fields[index] : new ProjectAreaField();
                    ChangeHistoryCommon.GetChangedProperty(model, item.FieldName, projectAreaField.Name, $"{formName}.Fields[{index}].FieldName");
                    ChangeHistoryCommon.GetChangedPropertyForDouble(model, item.ComputedArea, projectAreaField.ComputedArea, $"{formName}.Fields[{index}].ComputedArea");

                    // The string argument becomes a segment of the entry path, for example
                    // "form.Fields[0].Boundaries[2].Source".
                    ProcessBoundariesDifferences(formName, model, index, "Boundaries", item.Boundaries, projectAreaField.Boundaries);
                    ProcessBoundariesDifferences(formName, model, index, "Excluded", item.Excluded, projectAreaField.Excluded);
                    index++;
                }
            }
            else
            {
                var index = 0;
                foreach (var item in oldModel.Fields)
                {
                    // Stored fields with no edited counterpart are paired with a blank form model,
                    // whose boundary lists come from that model's own defaults.
                    var projectAreaField = index < newModel.Fields.Count ? newModel.Fields[index] : new ProjectAreaFieldFormModel();
                    ChangeHistoryCommon.GetChangedProperty(model, projectAreaField.FieldName, item.Name, $"{formName}.Fields[{index}].FieldName");
                    ChangeHistoryCommon.GetChangedPropertyForDouble(model, projectAreaField.ComputedArea, item.ComputedArea, $"{formName}.Fields[{index}].ComputedArea");

                    ProcessBoundariesDifferences(formName, model, index, "Boundaries", projectAreaField.Boundaries, item.Boundaries);
                    ProcessBoundariesDifferences(formName, model, index, "Excluded", projectAreaField.Excluded, item.Excluded);
                    index++;
                }
            }

            return model;
        }
        /// <summary>
        /// Applies the same longest-list pairing one level down, to a field's boundary entries.
        /// Each pair is checked for Area and Source, and the path carries both the field index and
        /// the boundary index. For example, 1 edited entry against 3 stored ones takes the else
        /// branch, and indices 1 and 2 are compared with blank form models.
        /// </summary>
        private static void ProcessBoundariesDifferences(string formName, List<PDRPChangedProperty> model, int fieldIndex, string propertyName, List<ProjectAreaFieldBoundariesFormModel> newBoundaries, List<ProjectAreaFieldBoundaries> oldBoundaries)
        {
            if (newBoundaries.Count >= oldBoundaries.Count)
            {
                int boundaryIndex = 0;
                foreach (var item in newBoundaries)
                {
                    var projectAreaBoundary = boundaryIndex < oldBoundaries.Count ? oldBoundaries[boundaryIndex] : new ProjectAreaFieldBoundaries();
                    ChangeHistoryCommon.GetChangedPropertyForDouble(model, item.Area, projectAreaBoundary.Area, $"{formName}.Fields[{fieldIndex}].{propertyName}[{boundaryIndex}].Area");
                    // The source comparison gets the newly picked SourceFile and the Source path
                    // held by the form entry, alongside the stored entry's Source.
                    ChangeHistoryCommon.GetChangedPropertyForFile(model, item.SourceFile, item.Source, projectAreaBoundary.Source, $"{formName}.Fields[{fieldIndex}].{propertyName}[{boundaryIndex}].Source");
                    boundaryIndex++;
                }
            }
            else
            {
                int boundaryIndex = 0;
                foreach (var item in oldBoundaries)
                {
                    // An entry missing from the edited list is paired with a new
                    // ProjectAreaFieldBoundariesFormModel, so the stored values still appear on
                    // the old side of the comparison.
                    var projectAreaBoundary = boundaryIndex < newBoundaries.Count ? newBoundaries[boundaryIndex] : new ProjectAreaFieldBoundariesFormModel();
                    ChangeHistoryCommon.GetChangedPropertyForDouble(model, projectAreaBoundary.Area, item.Area, $"{formName}.Fields[{fieldIndex}].{propertyName}[{boundaryIndex}].Area");
                    ChangeHistoryCommon.GetChangedPropertyForFile(model, projectAreaBoundary.SourceFile, projectAreaBoundary.Source, item.Source, $"{formName}.Fields[{fieldIndex}].{propertyName}[{boundaryIndex}].Source");
                    boundaryIndex++;
                }
            }
        }
    }
}
