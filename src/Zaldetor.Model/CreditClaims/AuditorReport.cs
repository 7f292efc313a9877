/*
 * Auditor's conclusions on a credit claim plus paths to its validation report, technical review
 * and certificate files.
 */
namespace Zaldetor.Model.CreditClaims;

public class AuditorReport
{
    public string AssuranceLevel { get; set; }
    public string TechnicalReviewer { get; set; }
    public string TeamMembers { get; set; }
    public string Findings { get; set; }
    public string Opinion { get; set; }
    public string ValidationStatement { get; set; }
    public string ValidationReportFilePath { get; set; }
    /// <summary>
    /// Version of the file at ValidationReportFilePath; the other two files carry no version
    /// number.
    /// </summary>
    public int ValidationReportFileVersion { get; set; }
    public string TechnicalReviewFilePath { get; set; }
    public string ValidationCertificateFilePath { get; set; }
    public long ValidationCertificateUploadedAt { get; set; }
}
