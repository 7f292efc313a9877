/*
 * Copies review statuses from a project design review plan onto timeline entries. The timeline
 * models of all sections are flattened into one list. For each entry, the PageTypeName selects the
 * matching status on the plan, and that status is written back to the entry. Entries whose name
 * has no mapping keep their current status, so the method can be rerun whenever the plan changes.
 */
using Zaldetor.Model.Projects.PDRP;
using Zaldetor.Web.UI.Commons.Client.Input;
using System.Collections.Generic;
using System.Linq;

namespace Zaldetor.Web.UI.Commons.Client.Extensions;

public static class TimelineExtension
{
    public static void UpdatePDRPTimelineStatuses(this List<TimelineWithSectionModel> timelineWithSectionModels,
        ProjectDesignReviewPlan projectDesignReviewPlan)
    {
        // Entries are updated in place, so the caller's own timeline models change. Sections are
        // visited in list order, and so are the entries within each section.
        foreach (var t in timelineWithSectionModels.SelectMany(x => x.TimelineModels).ToList())
        {
            // Names must match exactly, including case. The timeline part feeds two entries
            // (implementation and monitoring), and the area part also feeds two (ownership and
            // boundaries). If a matched part is null on the plan, reading its status throws.
            var foundStatus = t.PageTypeName switch
            {
                "projectDescription" => projectDesignReviewPlan.ProjectDescription.Status,
                "projectTimelineImplementation" => projectDesignReviewPlan
                    .ProjectTimeline.ImplementationStatus,
                "projectTimelineMonitoring" => projectDesignReviewPlan
                    .ProjectTimeline.MonitoringStatus,
                "projectOwner" => projectDesignReviewPlan.ProjectOwner.Status,
                "propertyOwner" => projectDesignReviewPlan.PropertyOwner.Status,
                "projectManager" => projectDesignReviewPlan.ProjectManager.Status,
                "projectParties" => projectDesignReviewPlan.ProjectParties.Status,
                "projectLocation" => projectDesignReviewPlan.ProjectLocation.Status,
                "projectAreaOwnershipView" => projectDesignReviewPlan.ProjectArea
                    .OwnershipStatus,
                "projectAreaBoundariesView" => projectDesignReviewPlan.ProjectArea
                    .BoundariesStatus,
                "projectPriorConditions" => projectDesignReviewPlan.ProjectPriorConditions
                    .Status,
                "projectSdg" => projectDesignReviewPlan.ProjectSdg.Status,
                "projectRegulation" => projectDesignReviewPlan.ProjectRegulation.Status,
                "projectBaselineScenarioDetermination" => projectDesignReviewPlan
                    .ProjectBaselineDetermination.Status,
                "mrvContract" => projectDesignReviewPlan.MrvContract.Status,
                "projectRelationWithRegenerativeAgView" => projectDesignReviewPlan
                    .RelationWithRegenerativeAg.Status,
                "projectInvestmentAnalysisView" => projectDesignReviewPlan.InvestmentAnalysis.Status,
                "projectManagingDataQualityView" => projectDesignReviewPlan.ManagingDataQuality
                    .Status,
                "projectRegionRegenerativeAgProfileView" => projectDesignReviewPlan
                    .RegionRegenerativeAgProfile.Status,
                "projectActivityMonitoringView" => projectDesignReviewPlan
                    .ProjectActivityMonitoring.Status,
                "projectGhgSsrForMonitoringView" => projectDesignReviewPlan.GhgSsrForMonitoring.Status,
                "projectBaselineGhgSsrView" => projectDesignReviewPlan.BaselineGhgSsr.Status,
                "projectRiskAssessmentView" => projectDesignReviewPlan.RiskAssessment.Status,
                "projectBarrierAssessmentView" => projectDesignReviewPlan.BarrierAssessment.Status,
                "leakageView" => projectDesignReviewPlan.Leakage.Status,
                _ => t.Status
            };

            // For the default arm this assigns the entry's own status back, leaving it unchanged.
            t.Status = foundStatus;
        }
    }
}
