/*
 * The full design review plan for one project and period: identifying ids, a major and minor
 * version, baseline measurement and unit references, a status, the many narrative sections, and
 * the baseline and project emission quantifications. Every member except the ids, status and
 * version numbers starts as an empty object or list, so a new plan can be filled section by
 * section without null checks.
 */
using Zaldetor.Model.Measurements;
using Zaldetor.Model.Projects;
using Zaldetor.Model.Projects.PIN;
using Zaldetor.Model.Projects.PDRP.GHG;

namespace Zaldetor.Model.Projects.PDRP;

public class ProjectDesignReviewPlan
{
    public string Id { get; set; }
    public string PartitionId { get; set; }
    public string ProjectId { get; set; }
    public string ProjectPeriodId { get; set; }
    public string ProjectOwnerId { get; set; }
    public string ReadableProjectId { get; set; }
    public string ClaimId { get; set; }
    public int MajorVersion { get; set; }
    public int MinorVersion { get; set; }
    /// <summary>
    /// Only ids are kept: MeasurementShort holds a measurement Id, and MeasurementMinsUnit holds a
    /// MinsUnitId.
    /// </summary>
    public List<MeasurementShort> BaselineMeasurements { get; set; } = new();
    public List<MeasurementMinsUnit> MeasurementMinsUnits { get; set; } = new();
    public string Status { get; set; }
    public ProjectDescription ProjectDescription { get; set; } = new();
    /// <summary>
    /// ProjectOwner and ProjectManager share the ProjectPartyInformation type, while property
    /// owners and parties use list types.
    /// </summary>
    public ProjectPartyInformation ProjectOwner { get; set; } = new();
    public PropertyOwnerList PropertyOwner { get; set; } = new();
    public ProjectPartyInformation ProjectManager { get; set; } = new();
    public ProjectPartiesList ProjectParties { get; set; } = new();
    public ProjectLocation ProjectLocation { get; set; } = new();
    public ProjectArea ProjectArea { get; set; } = new();
    public ProjectPriorConditions ProjectPriorConditions { get; set; } = new();
    public ProjectSdg ProjectSdg { get; set; } = new();
    public ProjectRegulation ProjectRegulation { get; set; } = new();
    public ProjectTimeline ProjectTimeline { get; set; } = new();
    public ProjectBaselineDetermination ProjectBaselineDetermination { get; set; } = new();
    /// <summary>
    /// MrvContract, ProjectActivityMonitoring, BaselineGhgSsr, BarrierAssessment and Leakage all
    /// derive from CommonProjectInterestNoteEntity.
    /// </summary>
    public MrvContract MrvContract { get; set; } = new();
    public ProjectRelationWithRegenerativeAg RelationWithRegenerativeAg { get; set; } = new();
    public ProjectInvestmentAnalysis InvestmentAnalysis { get; set; } = new();
    public ProjectManagingDataQuality ManagingDataQuality { get; set; } = new();
    public ProjectRegionRegenerativeAgProfile RegionRegenerativeAgProfile { get; set; } = new();
    public ProjectActivityMonitoring ProjectActivityMonitoring { get; set; } = new();
    public ProjectGhgSsrForMonitoring GhgSsrForMonitoring { get; set; } = new();
    public ProjectBaselineGhgSsr BaselineGhgSsr { get; set; } = new();
    public ProjectRiskAssessment RiskAssessment { get; set; } = new();
    public ProjectBarrierAssessment BarrierAssessment { get; set; } = new();
    public Leakage Leakage { get; set; } = new();
    /// <summary>
    /// The baseline side averages three years or returns an averaged set, while the project side
    /// averages per distinct year; no member here compares the two.
    /// </summary>
    public BaselineGhgQuantification BaselineGhgQuantification { get; set; } = new();
    public ProjectGhgQuantification ProjectGhgQuantification { get; set; } = new();
}
