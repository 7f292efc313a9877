/*
 * Holds a project area, its name, total area, display unit, boundaries reference and list of
 * fields, as form data, and maps it to and from the ProjectArea entity. Each field is converted
 * through ProjectAreaFieldFormModel in both directions, so field mapping and trimming follow that
 * class. The nested validator checks the area name and applies the field validator to every entry
 * in Fields. Total area, display unit and boundaries have no rules here.
 */
using Zaldetor.CosmosDB.Extensions;
using Zaldetor.Model.Projects;
using Microsoft.AspNetCore.Components.Forms;
using FluentValidation;
using FluentValidation.Results;

namespace Zaldetor.Web.UI.Commons.Client.Forms.Projects.PIAF.Model;

public class ProjectAreaFormModel
{
    public string Name { get; set; } = "";

    public double TotalArea { get; set; }

    public string DisplayUnit { get; set; } = "";

    /// <summary>
    /// Holds the file picked in the form. Neither the entity constructor nor ToDbEntity reads or
    /// sets it, so only BoundariesFilePath reaches the entity.
    /// </summary>
    public IBrowserFile? BoundariesFile { get; set; }

    public string BoundariesFilePath { get; set; } = "";

    /// <summary>
    /// Copied unchanged in both directions. This class never sets it itself.
    /// </summary>
    public long BoundariesUploadedAt { get; set; }

    public List<ProjectAreaFieldFormModel> Fields { get; set; } = new();

    public ProjectAreaFormModel()
    {
    }

    public ProjectAreaFormModel(ProjectArea projectArea)
    {
        this.Name = projectArea.Name;
        this.TotalArea = projectArea.TotalArea;
        this.DisplayUnit = projectArea.DisplayUnit;
        this.BoundariesFilePath = projectArea.Boundaries;
        this.BoundariesUploadedAt = projectArea.BoundariesUploadedAt;
        // ConvertAll builds a new list of new field models, so editing the form's fields does not
        // change the entity's list.
        this.Fields = projectArea.Fields.ConvertAll(p => new ProjectAreaFieldFormModel(p));
    }

    /// <summary>
    /// Only Name is trimmed here. Each field's own ToDbEntity trims that field's name.
    /// </summary>
    public ProjectArea ToDbEntity()
        => new ProjectArea()
        {
            Name = Name.TrimString(),
            TotalArea = TotalArea,
            DisplayUnit = DisplayUnit,
            Boundaries = BoundariesFilePath,
            BoundariesUploadedAt = BoundariesUploadedAt,
            Fields = Fields.ConvertAll(p => p.ToDbEntity())
        };

    public class ProjectAreaFluentValidator : AbstractValidator<ProjectAreaFormModel>
    {
        public ProjectAreaFluentValidator()
        {
            // \p{P} admits any Unicode punctuation, so a name like "Smith's Farm, Lot 2" passes
            // the pattern.
            RuleFor(x => x.Name)
                .NotEmpty().WithMessage("Farm/Ranch name is required.")
                .Matches(@"^[a-zA-Z0-9\s\p{P}]+$").WithMessage("Farm/Ranch name can contain only Latin characters, numbers, and whitespaces.")
                .Length(3, 100).WithMessage("Farm/Ranch name  must contain at least 3 characters and a maximum of 100 characters.");

            // Runs the field validator on each entry. Failures are reported per item, and an empty
            // list passes.
            RuleForEach(x => x.Fields)
                .SetValidator(new ProjectAreaFieldFormModel.ProjectAreaFieldFluentValidator());
        }

        /// <summary>
        /// Same per-property pattern as the field validator: only rules for the named property run,
        /// and an empty array is returned when they pass.
        /// </summary>
        public Func<object, string, Task<IEnumerable<string>>> ValidateValue => async (model, propertyName) =>
        {
            ValidationResult result = await ValidateAsync(ValidationContext<ProjectAreaFormModel>
                .CreateWithOptions((ProjectAreaFormModel)model, x => x.IncludeProperties(propertyName)));
            if (result.IsValid)
            {
                return Array.Empty<string>();
            }
            return result.Errors.Select(e => e.ErrorMessage);
        };
    }
}
