/*
 * Holds a project timeline as an editable form model, converting between the stored entity's long
 * timestamps and nullable local DateTime fields. The constructor loads an entity and ToDbEntity
 * writes one back. The two static methods compare a form against the stored entity to produce
 * change-history records, split into implementation and monitoring fields. The two nested
 * FluentValidation validators check those same two groups, and each exposes a per-property
 * delegate for field-level validation.
 */
using Zaldetor.CosmosDB.Extensions;
using Zaldetor.Model.Projects.PDRP;
using Zaldetor.Model.Projects.PIN;
using Zaldetor.Web.UI.Commons.Client.Forms.Projects.ChangeHistory;
using FluentValidation;
using FluentValidation.Results;

namespace Zaldetor.Web.UI.Commons.Client.Forms.Projects.PIN.Model;

/// <summary>
/// Timestamp fields of 0 or less in the entity are treated as unset and stay null here; null dates
/// are written back as 0.
/// </summary>
public class ProjectTimelineFormModel
{
    public ProjectTimelineFormModel()
    {
    }

    /// <summary>
    /// Builds the form from a stored timeline, converting only positive timestamps to local dates.
    /// </summary>
    public ProjectTimelineFormModel(ProjectTimeline projectTimeline)
    {
        // Assigns the backing field rather than ProjectLength, because the property setter would
        // replace the stored ProjectEndDate with a date computed from the current time.
        projectLength = projectTimeline.ProjectLength;
        if (projectTimeline.ProjectEndDate > 0)
            ProjectEndDate = projectTimeline.ProjectEndDate.ToLocalDateTime();

        if (projectTimeline.CommencementDate > 0)
            CommencementDate = projectTimeline.CommencementDate.ToLocalDateTime();

        if (projectTimeline.CreditingPeriodStartDate > 0)
            CreditingPeriodStartDate = projectTimeline.CreditingPeriodStartDate.ToLocalDateTime();

        if (projectTimeline.CreditingPeriodEndDate > 0)
            CreditingPeriodEndDate = projectTimeline.CreditingPeriodEndDate.ToLocalDateTime();

        if (projectTimeline.BaselineMeasurementDate > 0)
            BaselineMeasurementDate = projectTimeline.BaselineMeasurementDate.ToLocalDateTime();

        if (projectTimeline.FirstPeriodMeasurementDate > 0)
            FirstPeriodMeasurementDate = projectTimeline.FirstPeriodMeasurementDate.ToLocalDateTime();

        if (projectTimeline.FirstMonitoringDate > 0)
            FirstMonitoringDate = projectTimeline.FirstMonitoringDate.ToLocalDateTime();

        MonitoringFrequency = projectTimeline.MonitoringFrequency;
        UpdatedAt = projectTimeline.UpdatedAt;
        ImplementationStatus = projectTimeline.ImplementationStatus;
        MonitoringStatus = projectTimeline.MonitoringStatus;
    }

    public DateTime? ProjectEndDate;

    public DateTime? CommencementDate;

    public DateTime? CreditingPeriodStartDate;

    public DateTime? CreditingPeriodEndDate;

    public DateTime? BaselineMeasurementDate;

    public DateTime? FirstPeriodMeasurementDate;

    public DateTime? FirstMonitoringDate;

    public int MonitoringFrequency;

    public long UpdatedAt;

    private int projectLength;
    /// <summary>
    /// Setting this always recomputes ProjectEndDate from the moment of assignment. For example, a
    /// value of 5 puts the end date five years after the current local time, discarding any end
    /// date loaded earlier.
    /// </summary>
    public int ProjectLength
    {
        get => projectLength;
        set
        {
            projectLength = value;
            ProjectEndDate = DateTime.Now.AddYears(projectLength);
        }
    }

    public string ImplementationStatus = null!;

    public string MonitoringStatus = null!;

    /// <summary>
    /// Builds a new entity from the form, turning each null date into 0 and each set date into a
    /// Unix timestamp. UpdatedAt and the status strings are copied unchanged.
    /// </summary>
    public ProjectTimeline ToDbEntity()
    {
        var entity = new ProjectTimeline
        {
            ProjectLength = projectLength,
            ProjectEndDate = ProjectEndDate == null ? 0 : ProjectEndDate.GetValueOrDefault().ToUnixTimestamp(),
            CommencementDate = CommencementDate == null ? 0 : CommencementDate.GetValueOrDefault().ToUnixTimestamp(),
            CreditingPeriodStartDate = CommencementDate == null ? 0 : CommencementDate.GetValueOrDefault().ToUnixTimestamp(),
            CreditingPeriodEndDate = CreditingPeriodEndDate == null
                ? 0
                : CreditingPeriodEndDate.GetValueOrDefault().ToUnixTimestamp(),
            BaselineMeasurementDate = BaselineMeasurementDate == null
                ? 0
                : BaselineMeasurementDate.GetValueOrDefault().ToUnixTimestamp(),
            FirstPeriodMeasurementDate = FirstPeriodMeasurementDate == null
                ? 0
                : FirstPeriodMeasurementDate.GetValueOrDefault().ToUnixTimestamp(),
            FirstMonitoringDate =
                FirstMonitoringDate == null ? 0 : FirstMonitoringDate.GetValueOrDefault().ToUnixTimestamp(),
            MonitoringFrequency = MonitoringFrequency,
            UpdatedAt = UpdatedAt,
            ImplementationStatus = ImplementationStatus,
            MonitoringStatus = MonitoringStatus
        };
        return entity;
    }

    //*************************************** Change Histories *********************************

    /// <summary>
    ///     Check the property changes in implementation section
    /// </summary>
    public static List<PDRPChangedProperty> GetChangerHistoryTimelineImplementation(string formName, ProjectTimelineFormModel newModel, ProjectTimeline oldModel)
    {
        // Each helper call receives this list and the dotted name formName plus the field, and
        // handles adding a record when the values differ.
        var changedHistoryRecords = new List<PDRPChangedProperty>();
        // ProjectLength is read through its getter, which has no side effect, so the comparison
        // does not change the end date.
        ChangeHistoryCommon.GetChangedPropertyForInt(changedHistoryRecords, newModel.ProjectLength, oldModel.ProjectLength, formName + ".ProjectLength");
        ChangeHistoryCommon.GetChangedProperty(changedHistoryRecords, newModel.ImplementationStatus, oldModel.ImplementationStatus, formName + ".ImplementationStatus");
        ChangeHistoryCommon.GetChangedProperty(changedHistoryRecords, newModel.MonitoringStatus, oldModel.MonitoringStatus, formName + ".MonitoringStatus");
        // New dates are converted to timestamps with the same null-to-0 rule as ToDbEntity, so a
        // date cleared in the form compares as 0 against the stored value.
        ChangeHistoryCommon.GetChangedPropertyForDate(changedHistoryRecords, newModel.ProjectEndDate == null ? 0 : newModel.ProjectEndDate.GetValueOrDefault().ToUnixTimestamp(), oldModel.ProjectEndDate, formName + ".ProjectEndDate");
        ChangeHistoryCommon.GetChangedPropertyForDate(changedHistoryRecords, newModel.CommencementDate == null ? 0 : newModel.CommencementDate.GetValueOrDefault().ToUnixTimestamp(), oldModel.CommencementDate, formName + ".CommencementDate");
        ChangeHistoryCommon.GetChangedPropertyForDate(changedHistoryRecords, newModel.CreditingPeriodStartDate == null ? 0 : newModel.CreditingPeriodStartDate.GetValueOrDefault().ToUnixTimestamp(), oldModel.CreditingPeriodStartDate, formName + ".CreditingPeriodStartDate");
        ChangeHistoryCommon.GetChangedPropertyForDate(changedHistoryRecords, newModel.CreditingPeriodEndDate == null ? 0 : newModel.CreditingPeriodEndDate.GetValueOrDefault().ToUnixTimestamp(), oldModel.CreditingPeriodEndDate, formName + ".CreditingPeriodEndDate");
        // The list may be empty when none of the seven implementation fields differ.
        return changedHistoryRecords;
    }

    /// <summary>
    ///     Check the property changes in monitoring section
    /// </summary>
    public static List<PDRPChangedProperty> GetChangerHistoryTimeMonitoring(string formName, ProjectTimelineFormModel newModel, ProjectTimeline oldModel)
    {
        var changedHistoryRecords = new List<PDRPChangedProperty>();
        // Covers the monitoring fields only. It uses the same null-to-0 timestamp conversion as
        // the implementation method.
        ChangeHistoryCommon.GetChangedPropertyForInt(changedHistoryRecords, newModel.MonitoringFrequency, oldModel.MonitoringFrequency, formName + ".MonitoringFrequency");
        ChangeHistoryCommon.GetChangedPropertyForDate(changedHistoryRecords, newModel.BaselineMeasurementDate == null ? 0 : newModel.BaselineMeasurementDate.GetValueOrDefault().ToUnixTimestamp(), oldModel.BaselineMeasurementDate, formName + ".BaselineMeasurementDate");
        ChangeHistoryCommon.GetChangedPropertyForDate(changedHistoryRecords, newModel.FirstPeriodMeasurementDate == null ? 0 : newModel.FirstPeriodMeasurementDate.GetValueOrDefault().ToUnixTimestamp(), oldModel.FirstPeriodMeasurementDate, formName + ".FirstPeriodMeasurementDate");
        ChangeHistoryCommon.GetChangedPropertyForDate(changedHistoryRecords, newModel.FirstMonitoringDate == null ? 0 : newModel.FirstMonitoringDate.GetValueOrDefault().ToUnixTimestamp(), oldModel.FirstMonitoringDate, formName + ".FirstMonitoringDate");
        return changedHistoryRecords;
    }

    //****************** Validator ********************************************
    public class PProjectTimelineImplementationValidator : AbstractValidator<ProjectTimelineFormModel>
    {
        public PProjectTimelineImplementationValidator()
        {
            // For an int, NotEmpty fails on 0, the default value, so a zero length fails this
            // check before NotEqual runs.
            RuleFor(x => x.ProjectLength)
                .NotEmpty()
                .WithMessage("Project length is required.")
                .NotEqual(0)
                .WithMessage("Project Length must not be empty.");

            // NotEmpty on a nullable DateTime fails when the value is null.
            RuleFor(x => x.CommencementDate)
                .NotEmpty()
                .WithMessage("Project commencement date is required.");
        }

        /// <summary>
        /// Validates only the named property of the given model and returns its error messages, or
        /// an empty sequence when it passes. The model argument is cast, so it must be a
        /// ProjectTimelineFormModel.
        /// </summary>
        public Func<object, string, Task<IEnumerable<string>>> ValidateValue => async (model, propertyName) =>
        {
            // IncludeProperties limits the run to rules for propertyName, so errors on other
            // fields do not show under this one.
            var result = await ValidateAsync(ValidationContext<ProjectTimelineFormModel>.CreateWithOptions(
                (ProjectTimelineFormModel)model, x => x.IncludeProperties(propertyName)));
            if (result.IsValid)
                return Array.Empty<string>();
            return result.Errors.Select(e => e.ErrorMessage);
        };
    }

    //********************** Project Timeline Monitoring Validator ***********
    public class ProjectTimeMonitoringlineValidator : AbstractValidator<ProjectTimelineFormModel>
    {
        public ProjectTimeMonitoringlineValidator()
        {
            // Only the calendar date parts are compared, so times of day are ignored. If
            // CommencementDate is null, its default is DateTime.MinValue, and no date is earlier
            // than that, so the Must check then fails.
            RuleFor(x => x.BaselineMeasurementDate)
                .NotEmpty()
                .WithMessage("Baseline measurement date is required.")
                .Must((model, date) => date.GetValueOrDefault().Date < model.CommencementDate.GetValueOrDefault().Date)
                .WithMessage("Baseline measurement date should be before the project commencement date.");

            RuleFor(x => x.FirstPeriodMeasurementDate)
                .NotEmpty()
                .WithMessage("First period measurement date is required.");

            RuleFor(x => x.FirstMonitoringDate)
                .NotEmpty()
                .WithMessage("First monitoring date is required.");

            // A value of 0 fails NotEmpty, and any value other than 3, 6 or 12 fails the Must
            // check. For example, 4 fails and 6 passes.
            RuleFor(x => x.MonitoringFrequency)
                .NotEmpty()
                .Must(ValidMonitoringFrequency)
                .WithMessage("Monitoring frequency must be 3 months, 6 months, or 12 months.");
        }

        private static bool ValidMonitoringFrequency(int arg)
        {
            return arg.Equals(3) || arg.Equals(6) || arg.Equals(12);
        }

        /// <summary>
        /// Works the same way as the implementation validator's delegate, but runs this class's
        /// monitoring rules.
        /// </summary>
        public Func<object, string, Task<IEnumerable<string>>> ValidateValue => async (model, propertyName) =>
        {
            var result = await ValidateAsync(ValidationContext<ProjectTimelineFormModel>.CreateWithOptions(
                (ProjectTimelineFormModel)model, x => x.IncludeProperties(propertyName)));
            if (result.IsValid)
                return Array.Empty<string>();
            return result.Errors.Select(e => e.ErrorMessage);
        };
    }
}
