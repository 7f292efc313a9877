/*
 * Carries an auditor report between its stored entity and an editing form. The constructor copies
 * every stored field in, treating a null report as a new one, and ToDbEntity copies the same
 * fields out into a fresh AuditorReport. The three IBrowserFile properties travel in neither
 * direction, so only the path, version and upload-time fields reach the entity. Two validators
 * share the FluentValidator base and its per-property ValidateValue delegate: one checks the
 * report texts, the other the report and certificate paths.
 */
using FluentValidation;
using Microsoft.AspNetCore.Components.Forms;
using Zaldetor.Model.CreditClaims;

namespace Zaldetor.Web.UI.Commons.Client.Shared.CreditClaims.Model;

/// <summary>
/// The validation report drawer's fields: the auditor report's texts and stored file paths, and the
/// files picked for upload.
/// </summary>
public class AuditorReportFormModel
{
    public string AssuranceLevel { get; set; }
    public string TechnicalReviewer { get; set; }
    public string TeamMembers { get; set; }
    public string Findings { get; set; }
    public string Opinion { get; set; }
    public string ValidationStatement { get; set; }
    public string ValidationReportFilePath { get; set; }
    public int ValidationReportFileVersion { get; set; }
    public string TechnicalReviewFilePath { get; set; }
    public string ValidationCertificateFilePath { get; set; }
    public long ValidationCertificateUploadedAt { get; set; }

    public IBrowserFile ValidationReportFile { get; set; }
    public IBrowserFile TechnicalReviewFile { get; set; }
    public IBrowserFile ValidationCertificateFile { get; set; }

    public AuditorReportFormModel()
    {
    }

    public AuditorReportFormModel(AuditorReport report)
    {
        // A null argument is swapped for a new AuditorReport, so the copies below read that
        // object's values instead of throwing NullReferenceException.
        report ??= new();
        AssuranceLevel = report.AssuranceLevel;
        TechnicalReviewer = report.TechnicalReviewer;
        TeamMembers = report.TeamMembers;
        Findings = report.Findings;
        Opinion = report.Opinion;
        ValidationStatement = report.ValidationStatement;
        ValidationReportFilePath = report.ValidationReportFilePath;
        ValidationReportFileVersion = report.ValidationReportFileVersion;
        TechnicalReviewFilePath = report.TechnicalReviewFilePath;
        ValidationCertificateFilePath = report.ValidationCertificateFilePath;
        ValidationCertificateUploadedAt = report.ValidationCertificateUploadedAt;
    }

    /// <summary>
    /// Builds a new entity from the current values, so later edits to this model do not change it.
    /// The picked files are left out.
    /// </summary>
    public AuditorReport ToDbEntity() => new()
    {
        AssuranceLevel = AssuranceLevel,
        TechnicalReviewer = TechnicalReviewer,
        TeamMembers = TeamMembers,
        Findings = Findings,
        Opinion = Opinion,
        ValidationStatement = ValidationStatement,
        ValidationReportFilePath = ValidationReportFilePath,
        ValidationReportFileVersion = ValidationReportFileVersion,
        TechnicalReviewFilePath = TechnicalReviewFilePath,
        ValidationCertificateFilePath = ValidationCertificateFilePath,
        ValidationCertificateUploadedAt = ValidationCertificateUploadedAt
    };

    public abstract class FluentValidator : AbstractValidator<AuditorReportFormModel>
    {
        /// <summary>
        /// Takes the model as object plus a property name and casts the object to this model, which
        /// throws InvalidCastException for any other type. It runs only that property's rules
        /// through IncludeProperties and returns the error messages, or an empty array when they
        /// pass.
        /// </summary>
        public Func<object, string, Task<IEnumerable<string>>> ValidateValue => async (model, propertyName) =>
        {
            var result = await ValidateAsync(ValidationContext<AuditorReportFormModel>.CreateWithOptions(
                (AuditorReportFormModel)model, x => x.IncludeProperties(propertyName)));
            return result.IsValid ? Array.Empty<string>() : result.Errors.Select(e => e.ErrorMessage);
        };
    }

    /// <summary>What the report needs before its PDF is generated.</summary>
    public class AuditorReportFluentValidator : FluentValidator
    {
        public AuditorReportFluentValidator()
        {
            // NotEmpty rejects null, empty and whitespace-only text. TeamMembers has no rule, so a
            // blank value passes.
            RuleFor(x => x.AssuranceLevel).NotEmpty().WithMessage("Assurance level is required.");
            RuleFor(x => x.TechnicalReviewer).NotEmpty().WithMessage("Technical reviewer is required.");
            RuleFor(x => x.Findings).NotEmpty().WithMessage("Findings are required.");
            RuleFor(x => x.Opinion).NotEmpty().WithMessage("Opinion is required.");
            RuleFor(x => x.ValidationStatement).NotEmpty().WithMessage("Validation statement is required.");
        }
    }

    /// <summary>What the report needs before it is submitted: the generated report and the uploaded certificate.</summary>
    public class AuditorReporSubmittFluentValidator : FluentValidator
    {
        public AuditorReporSubmittFluentValidator()
        {
            // TechnicalReviewFilePath has no rule and the picked files are not checked, so only
            // stored paths count here.
            RuleFor(x => x.ValidationReportFilePath).NotEmpty().WithMessage("Validation report is required.");
            RuleFor(x => x.ValidationCertificateFilePath).NotEmpty().WithMessage("Validation certificate is required.");
        }
    }
}
