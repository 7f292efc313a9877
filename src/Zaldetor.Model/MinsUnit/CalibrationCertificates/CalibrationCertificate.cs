/*
 * A named certificate with an active flag and a document string.
 */
namespace Zaldetor.Model.MinsUnit.CalibrationCertificates;

public class CalibrationCertificate
{
    public string Id { get; set; }
    public string Name { get; set; }
    public bool IsActive { get; set; }
    public string Document { get; set; }
}
