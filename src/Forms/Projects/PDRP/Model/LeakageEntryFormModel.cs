/*
 * Holds one leakage entry as eight editable nullable strings, converts it to and from the
 * LeakageEntry entity, and validates it with a nested FluentValidation validator. Values come in
 * through the entity constructor, are edited through the properties, are checked by the validator
 * and leave through ToDbEntity, which builds a fresh entity from the current values. The
 * ValidateValue delegate lets a caller check a single property by name instead of the whole model.
 */
using FluentValidation;
using Zaldetor.Model.Projects.PDRP;

namespace Zaldetor.Web.UI.Commons.Client.Forms.Projects.PDRP.Model;

public class LeakageEntryFormModel
{
    // Data Access
    public string? Name { get; set; }

    public string? Parameters { get; set; }

    public string? DataUnit { get; set; }

    public string? DataSource { get; set; }

    public string? QaQcProcedures { get; set; }

    public string? PurposeOfData { get; set; }

    public string? MonitoringFrequency { get; set; }
    public string? Comments { get; set; }

    // Entity Conversion
    public LeakageEntryFormModel()
    {
    }

    /// <summary>
    /// Copies each field one to one from the stored entity, so a null argument throws
    /// NullReferenceException; the parameterless constructor leaves every field null, which the
    /// validator reports as missing for each required field.
    /// </summary>
    public LeakageEntryFormModel(LeakageEntry leakageEntry)
    {
        Name = leakageEntry.Name;
        Parameters = leakageEntry.Parameters;
        DataUnit = leakageEntry.DataUnit;
        DataSource = leakageEntry.DataSource;
        QaQcProcedures = leakageEntry.QaQcProcedures;
        PurposeOfData = leakageEntry.PurposeOfData;
        MonitoringFrequency = leakageEntry.MonitoringFrequency;
        Comments = leakageEntry.Comments;
    }

    /// <summary>
    /// Creates a new LeakageEntry on each call and checks nothing itself, so unvalidated text
    /// passes straight through.
    /// </summary>
    public LeakageEntry ToDbEntity()
    {
        return new LeakageEntry
        {
            Name = Name,
            Parameters = Parameters,
            DataUnit = DataUnit,
            DataSource = DataSource,
            QaQcProcedures = QaQcProcedures,
            PurposeOfData = PurposeOfData,
            MonitoringFrequency = MonitoringFrequency,
            Comments = Comments
        };
    }

    //Validator
    public class
        LeakageEntryFluentValidator : AbstractValidator
            <LeakageEntryFormModel>
    {
        /// <summary>
        /// Expression-bodied, so each read yields a new delegate. The model is cast from object, so
        /// any other type throws InvalidCastException; IncludeProperties runs only the rules for
        /// propertyName, and the result is an empty array on success or every failing message for
        /// that property.
        /// </summary>
        public Func<object, string, Task<IEnumerable<string>>> ValidateValue => async (model, propertyName) =>
        {
            var result = await ValidateAsync(ValidationContext<LeakageEntryFormModel>.CreateWithOptions(
                (LeakageEntryFormModel)model, x => x.IncludeProperties(propertyName)));
            if (result.IsValid)
                return Array.Empty<string>();
            return result.Errors.Select(e => e.ErrorMessage);
        };

        public LeakageEntryFluentValidator()
        {
            // With FluentValidation's default cascade one value can yield several messages: "é"
            // fails both Matches and Length. Matches and Length pass on null, so null is reported
            // only by NotEmpty, which also rejects empty and whitespace-only text.
            RuleFor(x => x.Name)
                .NotEmpty().WithMessage("Name is required.")
                .Matches(@"^[a-zA-Z \d\n\r\s\p{P}]+$")
                .WithMessage("Name can contain only Latin characters, numbers, punctuation, and spaces.")
                .Length(2, 100)
                .WithMessage(
                    "Name must contain at least 2 characters and a maximum of 100 characters.");

            RuleFor(x => x.Parameters)
                .NotEmpty().WithMessage("Parameters is required.")
                .Matches(@"^[a-zA-Z \d\n\r\s\p{P}]+$")
                .WithMessage(
                    "Parameters can contain only Latin characters, numbers, punctuation, and spaces.")
                .Length(2, 100)
                .WithMessage(
                    "Parameters must contain at least 2 characters and a maximum of 100 characters.");

            RuleFor(x => x.DataUnit)
                .NotEmpty().WithMessage("Data unit is required.")
                .Matches(@"^[a-zA-Z \d\n\r\s\p{P}]+$")
                .WithMessage(
                    "Data unit can contain only Latin characters, numbers, punctuation, and spaces.")
                .Length(2, 100)
                .WithMessage(
                    "Data unit must contain at least 2 characters and a maximum of 100 characters.");

            RuleFor(x => x.DataSource)
                .NotEmpty().WithMessage("Data source is required.")
                .Matches(@"^[a-zA-Z \d\n\r\s\p{P}]+$")
                .WithMessage(
                    "Data source can contain only Latin characters, numbers, punctuation, and spaces.")
                .Length(2, 100)
                .WithMessage(
                    "Data source must contain at least 2 characters and a maximum of 100 characters.");

            // QaQcProcedures is the only field of this entry allowed 300 characters; the others
            // cap at 100.
            RuleFor(x => x.QaQcProcedures)
                .NotEmpty().WithMessage("QaQc procedures is required.")
                .Matches(@"^[a-zA-Z \d\n\r\s\p{P}]+$")
                .WithMessage(
                    "QaQc procedures can contain only Latin characters, numbers, punctuation, and spaces.")
                .Length(2, 300)
                .WithMessage(
                    "QaQc procedures must contain at least 2 characters and a maximum of 300 characters.");

            RuleFor(x => x.PurposeOfData)
                .NotEmpty().WithMessage("Purpose of data is required.")
                .Matches(@"^[a-zA-Z \d\n\r\s\p{P}]+$")
                .WithMessage(
                    "Purpose of data can contain only Latin characters, numbers, punctuation, and spaces.")
                .Length(2, 100)
                .WithMessage(
                    "Purpose of data must contain at least 2 characters and a maximum of 100 characters.");
            RuleFor(x => x.MonitoringFrequency)
                .NotEmpty().WithMessage("Monitoring frequency is required.")
                .Matches(@"^[a-zA-Z \d\n\r\s\p{P}]+$")
                .WithMessage(
                    "Monitoring frequency can contain only Latin characters, numbers, punctuation, and spaces.")
                .Length(2, 100)
                .WithMessage(
                    "Monitoring frequency must contain at least 2 characters and a maximum of 100 characters.");
            // Comments is optional: the trailing When covers both validators, so null or empty
            // skips the chain, while any other value must match and be 2 to 100 characters,
            // rejecting a single character such as "x".
            RuleFor(x => x.Comments)
                .Matches(@"^[a-zA-Z \d\n\r\s\p{P}]+$")
                .WithMessage("Comments can contain only Latin characters, numbers, punctuation, and spaces.")
                .Length(2, 100)
                .WithMessage("Comments must contain at least 2 characters and a maximum of 100 characters.")
                .When(x => !string.IsNullOrEmpty(x.Comments));
        }
    }
}
