/*
 * Baseline section: five confirmation flags, a business-as-usual justification text, and a list of
 * selected information choices, each of which can carry its own input text.
 */
namespace Zaldetor.Model.Projects.PIN;

public class ProjectBaselineDetermination : CommonProjectInterestNoteEntity
{
    public bool ConfirmsChanges { get; set; }
    public bool ConfirmsData { get; set; }
    public bool ConfirmsActivity { get; set; }
    public bool ConfirmsBaselineScenario { get; set; }
    public bool ConfirmsBusinessAsUsual { get; set; }
    public string BusinessAsUsualJustification { get; set; }
    public List<SelectChoice> RelevantInformation { get; set; } = new();
}
