/*
 * A form model for one project-area field, converted from and back to the stored ProjectAreaField.
 * On load it takes a display unit and derives DisplayComputedArea from the stored ComputedArea. On
 * save it writes ComputedArea and ReportedArea back unchanged. DisplayUnit, DisplayComputedArea
 * and the browser files stay on the form. There are two nested validators: one checks the field
 * name, and a derived one also requires a positive reported area.
 */
using FluentValidation;
using Microsoft.AspNetCore.Components.Forms;
using Zaldetor.CosmosDB.Extensions;
using Zaldetor.Model.Projects;
using Zaldetor.Web.UI.Shared.Geometry;

namespace Zaldetor.Web.UI.Commons.Client.Forms.Projects.PIN.Model;

/// <summary>
/// A field of the project area. ReportedArea and DisplayComputedArea are in the area's display
/// unit (acre or hectare); ComputedArea and the boundary areas are in square metres.
/// </summary>
public class ProjectAreaFieldFormModel
{
    public string Id { get; set; } = "";
    public string FieldName { get; set; } = "";
    public double ReportedArea { get; set; }
    public double ComputedArea { get; set; }
    public double DisplayComputedArea { get; set; }
    public string DisplayUnit { get; set; } = "";
    public IBrowserFile OwnershipDocumentsFile { get; set; }
    public string OwnershipDocumentsFilePath { get; set; } = "";
    public long OwnershipDocumentUploadedAt { get; set; }
    public IBrowserFile PermissionDocumentsFile { get; set; }
    public string PermissionDocumentsFilePath { get; set; } = "";
    public long PermissionDocumentUploadedAt { get; set; }
    public List<ProjectAreaFieldBoundariesFormModel> Boundaries { get; set; } = new();
    public List<ProjectAreaFieldBoundariesFormModel> Excluded { get; set; } = new();

    public ProjectAreaFieldFormModel()
    {
    }

    public ProjectAreaFieldFormModel(ProjectAreaField field, string displayUnit)
    {
        Id = field.Id;
        FieldName = field.Name;
        ReportedArea = field.ReportedArea;
        ComputedArea = field.ComputedArea;
        DisplayUnit = displayUnit;
        // Any unit other than exactly "acre" uses the hectare conversion, so an empty or
        // differently spelled unit shows hectares.
        DisplayComputedArea = displayUnit == "acre" ? AreaUnitConverter.SqmToAcre(field.ComputedArea) : AreaUnitConverter.SqmToHectare(field.ComputedArea);
        OwnershipDocumentsFilePath = field.OwnershipDocuments;
        OwnershipDocumentUploadedAt = field.OwnershipDocumentUploadedAt;
        PermissionDocumentsFilePath = field.PermissionDocument;
        PermissionDocumentUploadedAt = field.PermissionDocumentUploadedAt;
        // Boundaries and excluded areas are wrapped item by item in their stored order, so indexes
        // line up with the entity's lists.
        Boundaries = field.Boundaries.ConvertAll(b => new ProjectAreaFieldBoundariesFormModel(b));
        Excluded = field.Excluded.ConvertAll(b => new ProjectAreaFieldBoundariesFormModel(b));
    }

    /// <summary>
    /// Only the unit label changes here; DisplayComputedArea keeps the value converted for the
    /// earlier unit.
    /// </summary>
    public void ApplyDisplayUnit(string displayUnit) => DisplayUnit = displayUnit;

    /// <summary>
    /// The only change on the way back is TrimString on the name; the display unit and the
    /// displayed area are not stored.
    /// </summary>
    public ProjectAreaField ToDbEntity() => new()
    {
        Id = Id,
        Name = FieldName.TrimString(),
        ReportedArea = ReportedArea,
        ComputedArea = ComputedArea,
        OwnershipDocuments = OwnershipDocumentsFilePath,
        OwnershipDocumentUploadedAt = OwnershipDocumentUploadedAt,
        PermissionDocument = PermissionDocumentsFilePath,
        PermissionDocumentUploadedAt = PermissionDocumentUploadedAt,
        Boundaries = Boundaries.ConvertAll(b => b.ToDbEntity()),
        Excluded = Excluded.ConvertAll(b => b.ToDbEntity())
    };

    /// <summary>
    /// Derives from the boundaries validator, so the field-name rules run as well. Reported area
    /// must be above 0, so 0 and negative values fail.
    /// </summary>
    public class ProjectAreaOwnershipFieldFluentValidator : ProjectAreaBoundariesFieldFluentValidator
    {
        public ProjectAreaOwnershipFieldFluentValidator()
        {
            RuleFor(x => x.ReportedArea)
                .GreaterThan(0).WithMessage("Reported area must be greater than 0.");
        }
    }

    public class ProjectAreaBoundariesFieldFluentValidator : AbstractValidator<ProjectAreaFieldFormModel>
    {
        public ProjectAreaBoundariesFieldFluentValidator()
        {
            // The name must be 3 to 100 characters made of ASCII letters, digits, whitespace,
            // underscore, comma or slash. For example, "Field 1" passes, "Fi" fails on length, and
            // "Öst" fails the pattern.
            RuleFor(x => x.FieldName)
                .NotEmpty().WithMessage("Field name is required.")
                .Matches(@"^[0-9a-zA-Z\s_,/]+$").WithMessage("Field name can contain only Latin characters, numbers, and whitespaces.")
                .Length(3, 100).WithMessage("Field name must contain at least 3 characters and a maximum of 100 characters.");
        }

        /// <summary>
        /// The model is cast to ProjectAreaFieldFormModel, and only the rules for propertyName are
        /// evaluated.
        /// </summary>
        public Func<object, string, Task<IEnumerable<string>>> ValidateValue => async (model, propertyName) =>
        {
            var result = await ValidateAsync(ValidationContext<ProjectAreaFieldFormModel>.CreateWithOptions((ProjectAreaFieldFormModel)model, x => x.IncludeProperties(propertyName)));
            return result.IsValid ? Array.Empty<string>() : result.Errors.Select(e => e.ErrorMessage);
        };
    }
}
