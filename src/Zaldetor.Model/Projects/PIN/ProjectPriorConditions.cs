/*
 * Prior conditions section: land use choices, a baseline period, ten answers, and an uploaded
 * proof document reference with its upload time.
 */
namespace Zaldetor.Model.Projects.PIN;

public class ProjectPriorConditions : CommonProjectInterestNoteEntity
{
    public List<SelectChoice> LandUse { get; set; } = new();
    public int BaselinePeriod { get; set; }
    /// <summary>
    /// These answers are stored as int rather than bool, so each can hold more than the two states
    /// of yes and no.
    /// </summary>
    public int IsForestLand { get; set; }
    public int IsDrainage { get; set; }
    public int IsWetland { get; set; }
    public int IsProtectedArea { get; set; }
    public int IsMeasurementPossible { get; set; }
    public int AttendsLegalRequirements { get; set; }
    public int IsOwned { get; set; }
    public int PredictsAgriculturalBurning { get; set; }
    public int ProvidesMethodologyEvidence { get; set; }
    public int ProvidesSectionEvidence { get; set; }
    public string ProofDocuments { get; set; }
    public long ProofDocumentsUploadedAt { get; set; }
}
