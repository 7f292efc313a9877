/*
 * Holds one project activity monitoring entry as seven nullable strings, maps it to and from
 * ProjectActivityMonitoringEntry, and validates it with a nested FluentValidation validator. The
 * entity constructor copies stored values in, the properties take edits, the validator checks
 * them, and ToDbEntity builds a fresh entity from the current values. ValidateValue lets a caller
 * check a single property by name.
 */
using FluentValidation;
using Zaldetor.Model.Projects.PDRP;

namespace Zaldetor.Web.UI.Commons.Client.Forms.Projects.PDRP.Model;

public class ProjectActivityMonitoringEntryFormModel
{
    // Data Access
    public string? ProjectActivity { get; set; }

    public string? Parameters { get; set; }

    public string? DataSource { get; set; }

    public string? DataUnit { get; set; }

    public string? QaQcProcedures { get; set; }

    public string? MonitoringFrequency { get; set; }
    public string? Comments { get; set; }

    // Entity Conversion
    public ProjectActivityMonitoringEntryFormModel()
    {
    }

    /// <summary>
    /// Copies each of the seven fields one to one, so a null argument throws
    /// NullReferenceException; the parameterless constructor leaves every field null.
    /// </summary>
    public ProjectActivityMonitoringEntryFormModel(ProjectActivityMonitoringEntry leakageEntry)
    {
        ProjectActivity = leakageEntry.ProjectActivity;
        Parameters = leakageEntry.Parameters;
        DataSource = leakageEntry.DataSource;
        DataUnit = leakageEntry.DataUnit;
        QaQcProcedures = leakageEntry.QaQcProcedures;
        MonitoringFrequency = leakageEntry.MonitoringFrequency;
        Comments = leakageEntry.Comments;
    }

    /// <summary>
    /// Creates a new entity on each call and performs no validation of its own.
    /// </summary>
    public ProjectActivityMonitoringEntry ToDbEntity()
    {
        return new ProjectActivityMonitoringEntry
        {
            ProjectActivity = ProjectActivity,
            Parameters = Parameters,
            DataSource = DataSource,
            DataUnit = DataUnit,
            QaQcProcedures = QaQcProcedures,
            MonitoringFrequency = MonitoringFrequency,
            Comments = Comments
        };
    }

    //Validator
    public class
        ProjectActivityMonitoringEntryFluentValidator : AbstractValidator
            <ProjectActivityMonitoringEntryFormModel>
    {
        /// <summary>
        /// The model is cast from object, so any other type throws InvalidCastException; only rules
        /// for propertyName run, giving an empty array when they pass or every failing message for
        /// that property otherwise.
        /// </summary>
        public Func<object, string, Task<IEnumerable<string>>> ValidateValue => async (model, propertyName) =>
        {
            var result = await ValidateAsync(ValidationContext<ProjectActivityMonitoringEntryFormModel>.CreateWithOptions(
                (ProjectActivityMonitoringEntryFormModel)model, x => x.IncludeProperties(propertyName)));
            if (result.IsValid)
                return Array.Empty<string>();
            return result.Errors.Select(e => e.ErrorMessage);
        };

        public ProjectActivityMonitoringEntryFluentValidator()
        {
            // NotEmpty rejects null, empty and whitespace-only text, while Matches and Length pass
            // on null; with the default cascade a bad value can return several messages at once.
            RuleFor(x => x.MonitoringFrequency)
                .NotEmpty().WithMessage("MonitoringFrequency is required.")
                .Matches(@"^[a-zA-Z \d\n\r\s\p{P}]+$")
                .WithMessage(
                    "MonitoringFrequency can contain only Latin characters, numbers, punctuation, and spaces.")
                .Length(2, 100)
                .WithMessage(
                    "MonitoringFrequency must contain at least 2 characters and a maximum of 100 characters.");
            // ProjectActivity, DataSource, QaQcProcedures and Comments allow 300 characters, the
            // other fields 100. Bounds are inclusive: 2 and 300 pass, 1 and 301 fail.
            RuleFor(x => x.ProjectActivity)
                .NotEmpty().WithMessage("Project activity is required.")
                .Matches(@"^[a-zA-Z \d\n\r\s\p{P}]+$")
                .WithMessage(
                    "Project activity can contain only Latin characters, numbers, punctuation, and spaces.")
                .Length(2, 300)
                .WithMessage(
                    "Project activity must contain at least 2 characters and a maximum of 300 characters.");

            RuleFor(x => x.Parameters)
                .NotEmpty().WithMessage("Parameters is required.")
                .Matches(@"^[a-zA-Z \d\n\r\s\p{P}]+$")
                .WithMessage(
                    "Parameters can contain only Latin characters, numbers, punctuation, and spaces.")
                .Length(2, 100)
                .WithMessage(
                    "Parameters must contain at least 2 characters and a maximum of 100 characters.");

            RuleFor(x => x.DataSource)
                .NotEmpty().WithMessage("Data source is required.")
                .Matches(@"^[a-zA-Z \d\n\r\s\p{P}]+$")
                .WithMessage(
                    "Data source can contain only Latin characters, numbers, punctuation, and spaces.")
                .Length(2, 300)
                .WithMessage(
                    "Data source must contain at least 2 characters and a maximum of 300 characters.");

            RuleFor(x => x.DataUnit)
                .NotEmpty().WithMessage("Data unit is required.")
                .Matches(@"^[a-zA-Z \d\n\r\s\p{P}]+$")
                .WithMessage(
                    "Data unit can contain only Latin characters, numbers, punctuation, and spaces.")
                .Length(2, 100)
                .WithMessage(
                    "Data unit must contain at least 2 characters and a maximum of 100 characters.");
            RuleFor(x => x.QaQcProcedures)
                .NotEmpty().WithMessage("QaQc procedures is required.")
                .Matches(@"^[a-zA-Z \d\n\r\s\p{P}]+$")
                .WithMessage(
                    "QaQc procedures can contain only Latin characters, numbers, punctuation, and spaces.")
                .Length(2, 300)
                .WithMessage(
                    "QaQc procedures must contain at least 2 characters and a maximum of 300 characters.");
            
            // Comments is optional: the trailing When covers both validators, so null or empty
            // skips the chain, while any other value must match and be 2 to 300 characters,
            // rejecting a single character such as "x".
            RuleFor(x => x.Comments)
                .Matches(@"^[a-zA-Z \d\n\r\s\p{P}]+$")
                .WithMessage("Comments can contain only Latin characters, numbers, punctuation, and spaces.")
                .Length(2, 300)
                .WithMessage("Comments must contain at least 2 characters and a maximum of 300 characters.")
                .When(x => !string.IsNullOrEmpty(x.Comments));
        }
    }
}
