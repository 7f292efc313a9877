/*
 * Holds one field of a project area as editable form data and converts it to and from the
 * ProjectAreaField entity. The entity constructor copies values into the form, and ToDbEntity
 * builds a new entity back from them, trimming only the name. The nested FluentValidation
 * validator checks the name and reported area, and its ValidateValue lets a form check one
 * property by name.
 */
using Zaldetor.CosmosDB.Extensions;
using Zaldetor.Model.Projects;
using FluentValidation;
using FluentValidation.Results;

namespace Zaldetor.Web.UI.Commons.Client.Forms.Projects.PIAF.Model;

public class ProjectAreaFieldFormModel
{
    public string Id { get; set; } = "";

    public string FieldName { get; set; } = "";

    public double ReportedArea { get; set; }

    public double ComputedArea { get; set; }

    public ProjectAreaFieldFormModel()
    {
    }

    public ProjectAreaFieldFormModel(ProjectAreaField projectAreaField)
    {
        this.Id = projectAreaField.Id;
        this.FieldName = projectAreaField.Name;
        this.ComputedArea = projectAreaField.ComputedArea!;
        this.ReportedArea = projectAreaField.ReportedArea!;
    }

    /// <summary>
    /// Builds a new entity on each call. Id is carried over unchanged, so a form made from an
    /// entity maps back to the same identity.
    /// </summary>
    public ProjectAreaField ToDbEntity()
        => new ProjectAreaField()
        {
            Id = Id,
            Name = FieldName.TrimString(),
            ReportedArea = ReportedArea,
            ComputedArea = ComputedArea,
        };

    public class ProjectAreaFieldFluentValidator : AbstractValidator<ProjectAreaFieldFormModel>
    {
        public ProjectAreaFieldFluentValidator()
        {
            // The rules in this chain run one after another, so one bad value can give several
            // messages. For example, "é" fails both the pattern and the 3-character minimum. The
            // pattern allows Latin letters, digits, whitespace, underscore, comma and slash.
            RuleFor(x => x.FieldName)
                .NotEmpty().WithMessage("Field name is required.")
                .Matches(@"^[0-9a-zA-Z\s_,/]+$").WithMessage("Field name can contain only Latin characters, numbers, and whitespaces.")
                .Length(3, 100).WithMessage("Field name must contain at least 3 characters and a maximum of 100 characters.");

            // NotEmpty on a double fails for 0, its default, so 0 gets both the "required" message
            // and the "greater than 0" message. Both bounds are exclusive: 999.9 passes and 1000
            // fails. ComputedArea has no rule.
            RuleFor(x => x.ReportedArea)
                .NotEmpty().WithMessage("Reported area is required.")
                .GreaterThan(0).WithMessage("Reported area must be greater than 0.")
                .LessThan(1000).WithMessage("Reported area must be less than 1000.");
        }

        /// <summary>
        /// Creates a context that includes only the named property, so only that property's rules
        /// run. It returns an empty array when they pass, otherwise one message per failure.
        /// </summary>
        public Func<object, string, Task<IEnumerable<string>>> ValidateValue => async (model, propertyName) =>
        {
            ValidationResult result = await ValidateAsync(ValidationContext<ProjectAreaFieldFormModel>
                .CreateWithOptions((ProjectAreaFieldFormModel)model, x => x.IncludeProperties(propertyName)));
            if (result.IsValid)
            {
                return Array.Empty<string>();
            }
            return result.Errors.Select(e => e.ErrorMessage);
        };
    }
}
