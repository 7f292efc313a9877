/*
 * Shows a read-only review of one project design review plan and its project: a summary with note
 * and agreement downloads, collapsible sections for identity documents, project area fields,
 * eligibility and regulation, and skeleton placeholders while data is loading. A caller fills the
 * component through PrepareAsync, which fetches the plan and then its project through MediatR, or
 * through Prepare, which takes a plan it already holds. Both end by calling ToggleLoading, and
 * every render then chooses between skeleton cards and real content from IsLoading. Area totals
 * are computed from the plan's field boundaries and shown in its display unit. Each download
 * button hands a stored file path and a fixed file name to DownloadFile or to a caller-supplied
 * callback.
 */
using Zaldetor.CosmosDB.Extensions;
using Zaldetor.Model.Projects.PDRP;
using Zaldetor.Web.UI.Commons.Client.BrowserTime;
using Zaldetor.Web.UI.Commons.Client.Commands;
using Zaldetor.Web.UI.Commons.Client.Shared.Misc;
using Zaldetor.Web.UI.Commons.Client.Shared.SupportingDocuments;
using GoogleMapsComponents;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;

namespace Zaldetor.Web.UI.Commons.Client.Shared.Projects;

/// <summary>
/// The render tree is built by hand in C#, so each helper opens its own region, which lets it
/// number its frames from zero without clashing with the caller's sequence numbers.
/// </summary>
public class ProjectDetailsPINView : BaseProjectDetailsComponent
{
    /// <summary>
    /// Invoked with the loaded plan and project when the project interest note button is clicked.
    /// </summary>
    [Parameter]
    public required Func<ProjectDesignReviewPlan, Model.Projects.Project, Task> DownloadPin { get; set; }

    /// <summary>
    /// Invoked with the loaded plan and project when the signed agreement button is clicked.
    /// </summary>
    [Parameter]
    public required Func<ProjectDesignReviewPlan, Model.Projects.Project, Task> DownloadContract { get; set; }

    [Parameter]
    public required Func<ProjectDesignReviewPlan, Task> CheckAccessToPIN { get; set; }

    /// <summary>
    /// Breakpoint width given to each of the three grid items in BuildRenderTree.
    /// </summary>
    [Parameter]
    public int Lg { get; set; } = 6;

    /// <summary>
    /// Starts as an empty instance, so a render before loading finishes still finds the plan object
    /// itself instead of null.
    /// </summary>
    public ProjectDesignReviewPlan projectDesignReviewPlan { get; set; } = new();
    /// <summary>
    /// Loaded by PrepareAsync, or given to Prepare with the plan.
    /// </summary>
    public Model.Projects.Project project { get; set; } = new();

    /// <summary>
    /// Records the id first, then asks for the plan; the project is requested only when the plan
    /// request succeeds, because its project and owner ids come from the loaded plan.
    /// </summary>
    public async Task PrepareAsync(string id)
    {
        IsLoading = true;
        ID = id;
        var pdrpResponse = await Mediator.Send(new GetPdrpByIdRequestCommand { PdrpId = id });
        // On failure the plan and project keep their earlier values, and the loading toggle below
        // still runs.
        if (pdrpResponse.Data.IsSuccess)
        {
            projectDesignReviewPlan = pdrpResponse.Data.Pdrp;
            var projectResponse = await Mediator.Send(new GetProjectRequestCommand { ProjectId = projectDesignReviewPlan.ProjectId, ProjectOwnerId = projectDesignReviewPlan.ProjectOwnerId });
            if (projectResponse.Data.IsSuccess)
                project = projectResponse.Data.Project;
        }

        // As in Prepare, IsLoading was set to true first, so this toggle always clears it.
        ToggleLoading();
    }

    /// <summary>
    /// Loads from a plan and project the caller already has, without any request, and copies both
    /// its plan id and project id into the base fields.
    /// </summary>
    public void Prepare(ProjectDesignReviewPlan projectDesignReviewPlan, Model.Projects.Project project)
    {
        // Forces the loading state on, so the ToggleLoading call below always starts from a known
        // state, however many times Prepare runs.
        if (!IsLoading)
            IsLoading = !IsLoading;

        this.projectDesignReviewPlan = projectDesignReviewPlan;
        this.project = project;
        ID = projectDesignReviewPlan.Id;
        ProjectId = projectDesignReviewPlan.ProjectId;
        ToggleLoading();
    }

    private async Task OnMapAfterInit()
    {

    }

    /// <summary>
    /// Takes the rounded strings from the two methods below, reads the number before the first
    /// space in each, and subtracts them. For example "6 hectare" and "1 hectare" give "5 hectare".
    /// Rounding happens before the subtraction, so 2.004 and 1.001 become "2" and "1" and give "1".
    /// </summary>
    public string GetReportedArea()
    {
        var computedArea = double.Parse(GetComputedArea().Split(' ')[0]);
        var excludedArea = double.Parse(GetExcludedArea().Split(' ')[0]);

        return (computedArea - excludedArea).ToString("0.##") + " " + projectDesignReviewPlan.ProjectArea.DisplayUnit;
    }

    /// <summary>
    /// Adds up the area of every boundary in every field. Each field must have a Boundaries list,
    /// and the total is converted to the display unit before formatting.
    /// </summary>
    public string GetComputedArea()
    {
        var totalArea = projectDesignReviewPlan.ProjectArea.Fields!
                                                        .Sum(c => c.Boundaries!.Sum(a => a.Area));

        // Only the exact value "acre" selects the acre conversion; any other unit is converted to
        // hectares, but the label still shows the stored DisplayUnit text.
        if (projectDesignReviewPlan.ProjectArea.DisplayUnit == "acre")
            totalArea = Zaldetor.Web.UI.Shared.Geometry.AreaUnitConverter.SqmToAcre(totalArea);
        else
            totalArea = Zaldetor.Web.UI.Shared.Geometry.AreaUnitConverter.SqmToHectare(totalArea);

        // "0.##" keeps at most two decimals and drops trailing zeros, so 12.5 shows as "12.5" and
        // 3 shows as "3".
        return totalArea.ToString("0.##") + " " + projectDesignReviewPlan.ProjectArea.DisplayUnit;
    }

    public string GetExcludedArea()
    {
        // A null field list gives 0. A field with no Excluded list adds null, which the nullable
        // Sum skips, so it counts as zero.
        var totalArea = projectDesignReviewPlan.ProjectArea.Fields?
                                .Sum(h => h.Excluded?
                                    .Sum(rt => rt.Area)) ?? 0;

        if (projectDesignReviewPlan.ProjectArea.DisplayUnit == "acre")
            totalArea = Zaldetor.Web.UI.Shared.Geometry.AreaUnitConverter.SqmToAcre(totalArea);
        else
            totalArea = Zaldetor.Web.UI.Shared.Geometry.AreaUnitConverter.SqmToHectare(totalArea);
        return totalArea.ToString("0.##") + " " + projectDesignReviewPlan.ProjectArea.DisplayUnit;
    }

    /// <summary>
    /// The ownership and permission handlers differ only in the fixed file name. Both pass the
    /// project title as the last DownloadFile argument.
    /// </summary>
    private async Task OnDownloadOwnershipDocument(string filePath)
    {
        await DownloadFile(filePath, "Project Area Ownership Documents.pdf", "application/pdf", project.TitleComponents.Entity);
    }

    private async Task OnDownloadPermissionDocument(string filePath)
    {
        await DownloadFile(filePath, "Project Area Usage Permission Documents.pdf", "application/pdf", project.TitleComponents.Entity);
    }

    /// <summary>
    /// SVG path markup handed to MudIcon and LoadingButton as icon content.
    /// </summary>
    private const string DownloadIcon = "<g><path d=\"M0,0h24v24H0V0z\" fill=\"none\"/></g><g><path d=\"M18,2h-8L4,8v12c0,1.1,0.9,2,2,2h12c1.1,0,2-0.9,2-2V4C20,2.9,19.1,2,18,2z M12,17l-4-4h3V9.02L13,9v4h3L12,17z\"/></g>";
    private const string CollapseIcon = "<rect fill=\"none\" height=\"24\" width=\"24\"/><path d=\"M22,3.41l-5.29,5.29L20,12h-8V4l3.29,3.29L20.59,2L22,3.41z M3.41,22l5.29-5.29L12,20v-8H4l3.29,3.29L2,20.59L3.41,22z\"/>";
    private const string ExpandIcon = "<rect fill=\"none\" height=\"24\" width=\"24\"/><polygon points=\"21,11 21,3 13,3 16.29,6.29 6.29,16.29 3,13 3,21 11,21 7.71,17.71 17.71,7.71\"/>";
    private const string PanelOpenIcon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M7 10l5 5 5-5z\"/>";
    private const string PanelClosedIcon = "<path d=\"M10 17l5-5-5-5v10z\"/><path d=\"M0 24V0h24v24H0z\" fill=\"none\"/>";

    /// <summary>
    /// Lays out three grid items of equal breakpoint width, and only the middle one holds content;
    /// the outer two are empty.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudGrid>(0);
        builder.AddAttribute(1, "ChildContent", (RenderFragment)(grid =>
        {
            grid.OpenComponent<MudItem>(0);
            grid.AddAttribute(1, "lg", Lg);
            grid.CloseComponent();
            grid.OpenComponent<MudItem>(2);
            grid.AddAttribute(3, "lg", Lg);
            grid.AddAttribute(4, "ChildContent", (RenderFragment)BuildContent);
            grid.CloseComponent();
            grid.OpenComponent<MudItem>(5);
            grid.AddAttribute(6, "lg", Lg);
            grid.CloseComponent();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Each section checks IsLoading on its own and gives its skeleton branch and its content
    /// branch different sequence numbers, so the diff treats placeholders and real content as
    /// separate frames. Skeleton cards are sized roughly to match the section they stand in for.
    /// </summary>
    private void BuildContent(RenderTreeBuilder builder)
    {
        if (IsLoading)
        {
            // Each tuple is one placeholder line, given as width percent and height in pixels.
            AddSkeletonCard(builder, 0, (80, 40), (40, 20), (40, 30), (80, 30), (40, 20), (40, 20), (40, 20), (80, 90));
            AddSkeletonCard(builder, 1, (80, 40), (40, 20), (40, 30), (80, 30), (40, 20));
            AddSkeletonCard(builder, 2, (80, 40));
        }
        else
        {
            builder.OpenComponent<MudPaper>(3);
            builder.AddAttribute(4, "Class", "pa-4 mt-1");
            builder.AddAttribute(5, "Elevation", 0);
            builder.AddAttribute(6, "ChildContent", (RenderFragment)BuildProjectDetails);
            builder.CloseComponent();

            builder.OpenComponent<MudPaper>(7);
            builder.AddAttribute(8, "Class", "pa-4 mt-8");
            builder.AddAttribute(9, "Elevation", 0);
            builder.AddAttribute(10, "ChildContent", (RenderFragment)(paper =>
            {
                AddBoldText(paper, 0, "Project Participation Agreement", Typo.h6, "mb-8");
                paper.OpenElement(1, "div");
                paper.AddAttribute(2, "class", "mb-5 mt-5");
                // The final argument is false, so this button gets the raw OnClickFunc delegate
                // and not an EventCallback.
                AddDownloadButton(paper, 3, "DOWNLOAD SIGNED PPA", "DOWNLOADING SIGNED PPA",
                    () => DownloadContract(projectDesignReviewPlan, project), false);
                paper.CloseElement();
            }));
            builder.CloseComponent();
        }

        if (IsLoading)
        {
            AddSkeletonCard(builder, 11, (80, 40), (40, 20), (40, 30), (80, 30), (40, 20), (40, 20), (40, 20), (80, 90), (40, 30), (40, 20), (40, 20), (40, 20), (80, 90));
            AddSkeletonCard(builder, 12, (80, 40), (40, 20), (40, 30), (80, 30), (40, 20), (40, 20), (80, 90));
        }
        else
        {
            // The open flag is read now for the header icon, and the setter writes it back when
            // the panel is toggled.
            AddExpansionSection(builder, 13, "Government Ids", IsOpenGovernmentIds, value => IsOpenGovernmentIds = value, BuildGovernmentIds);
        }

        if (IsLoading)
        {
            AddSkeletonCard(builder, 14, (80, 40), (40, 20), (40, 30), (80, 30), (40, 20), (80, 90));
            AddSkeletonCard(builder, 15, (80, 40), (40, 20), (40, 30), (80, 30), (40, 20), (40, 20), (40, 20), (80, 90));
        }
        else
        {
            AddExpansionSection(builder, 16, "Project Area Fields", IsOpenProjectArea, value => IsOpenProjectArea = value, BuildProjectArea);
        }

        if (IsLoading)
        {
            AddSkeletonCard(builder, 17, (80, 40), (40, 20), (40, 30), (80, 30), (40, 20), (40, 20), (40, 20), (80, 90), (40, 30), (40, 20), (40, 20));
            AddSkeletonCard(builder, 18, (80, 40), (40, 20), (40, 30), (80, 30));
        }
        else
        {
            AddExpansionSection(builder, 19, "Eligibility Statement", isOpenEligibilityStatement, value => isOpenEligibilityStatement = value, BuildEligibilityStatement);
        }

        if (IsLoading)
        {
            AddSkeletonCard(builder, 20, (80, 40), (40, 20), (40, 30), (80, 30), (40, 20), (40, 20), (40, 20), (80, 90), (40, 30), (40, 20));
            AddSkeletonCard(builder, 21, (80, 40), (40, 20), (40, 30));
        }
        else
        {
            AddExpansionSection(builder, 22, "Regulation", isOpenRegulation, value => isOpenRegulation = value, BuildRegulation);
        }
    }

    /// <summary>
    /// Builds the summary rows from both the plan and the project.
    /// </summary>
    private void BuildProjectDetails(RenderTreeBuilder builder)
    {
        AddBoldText(builder, 0, "Project Details", Typo.h6, "mb-8");
        AddValueRow(builder, 1, "center-content-vertical mb-5 mt-5", "Project Title", "w-25", "text-left ml-2 w-75", project.TitleComponents.Entity);
        AddValueRow(builder, 2, "center-content-vertical mb-5 mt-5", "Project Address", "w-25", "text-left ml-2 w-75", projectDesignReviewPlan.ProjectLocation.ToString());
        AddValueRow(builder, 3, "center-content-vertical mb-5 mt-5", "Project Id", "w-25", "text-left ml-2 w-75", projectDesignReviewPlan.ReadableProjectId);
        // PinUploadedAt is a long timestamp that LongExtensions formats as a date string.
        AddValueRow(builder, 4, "center-content-vertical mb-5 mt-5", "Submitted At", "w-25", "text-left ml-2 w-75", LongExtensions.ToDateString(projectDesignReviewPlan.MrvContract.PinUploadedAt));
        builder.OpenElement(5, "div");
        builder.AddAttribute(6, "class", "mb-5 mt-5");
        AddDownloadButton(builder, 7, "DOWNLOAD PROJECT INTEREST NOTE", "DOWNLOADING PROJECT INTEREST NOTE",
            () => DownloadPin(projectDesignReviewPlan, project), false);
        builder.CloseElement();
    }

    /// <summary>
    /// The project owner block is always shown. Manager, property owner and project party blocks
    /// fall back to a "Not Applicable" text when their Empty flag is set.
    /// </summary>
    private void BuildGovernmentIds(RenderTreeBuilder builder)
    {
        AddBoldText(builder, 0, "Project Owner", Typo.subtitle2, "mt-4 mb-2");
        // Uses the default flex value, so this button takes an EventCallback bound to this
        // component, which re-renders it after the download completes.
        AddDownloadButton(builder, 1, "DOWNLOAD PROJECT OWNER GOVERNMENT ID", "DOWNLOADING PROJECT OWNER GOVERNMENT ID",
            () => DownloadFile(projectDesignReviewPlan.ProjectOwner.GovernmentId, "Project Owner Government Id.pdf", "application/pdf", project.TitleComponents.Entity));
        AddLastUpdated(builder, 2, projectDesignReviewPlan.ProjectOwner.UpdatedAt, "font-italic mb-8 mt-2");

        AddBoldText(builder, 3, "Program Manager", Typo.subtitle2, "mt-4 mb-2");
        if (!projectDesignReviewPlan.ProjectManager.Empty)
        {
            AddDownloadButton(builder, 4, "DOWNLOAD PROJECT MANAGER GOVERNMENT ID", "DOWNLOADING PROJECT MANAGER GOVERNMENT ID",
                () => DownloadFile(projectDesignReviewPlan.ProjectManager.GovernmentId, "Program Manager Government Id.pdf", "application/pdf", project.TitleComponents.Entity));
            AddLastUpdated(builder, 5, projectDesignReviewPlan.ProjectManager.UpdatedAt, "font-italic mb-8 mt-2");
        }
        else
        {
            AddText(builder, 6, "Not Applicable / Same as the Project Owner", "mb-5");
        }

        AddBoldText(builder, 7, "Property Owners", Typo.subtitle2, "mt-8 mb-2");
        if (!projectDesignReviewPlan.PropertyOwner.Empty)
        {
            // Every party reuses sequence numbers 8 and 9 inside the loop. Each foreach iteration
            // captures its own po, so each button downloads its own party's file.
            foreach (var po in projectDesignReviewPlan.PropertyOwner.Parties)
            {
                // GetDownloadText builds the idle label when passed false and the in-progress
                // label when passed true.
                AddDownloadButton(builder, 8, GetDownloadText(po.Name, false), GetDownloadText(po.Name, true),
                    () => DownloadFile(po.GovernmentId, "Property Owner Government Id.pdf", "application/pdf", project.TitleComponents.Entity));
                AddLastUpdated(builder, 9, po.GovernmentIdUploadedAt, "font-italic mb-2 mt-2");
            }
        }
        else
        {
            AddText(builder, 10, "Not Applicable / Same as the Project Owner", "mb-5");
        }

        AddBoldText(builder, 11, "Project Parties or Interested Parties", Typo.subtitle2, "mt-8 mb-2");
        if (!projectDesignReviewPlan.ProjectParties.Empty)
        {
            foreach (var po in projectDesignReviewPlan.ProjectParties.Parties)
            {
                AddDownloadButton(builder, 12, GetDownloadText(po.Name, false), GetDownloadText(po.Name, true),
                    () => DownloadFile(po.GovernmentId, "Project Parties Government Id.pdf", "application/pdf", project.TitleComponents.Entity));
                AddLastUpdated(builder, 13, po.GovernmentIdUploadedAt, "font-italic mb-2 mt-2");
            }
        }
        else
        {
            AddText(builder, 14, "Not Applicable", "mb-5");
        }
    }

    /// <summary>
    /// Shows the totals in the order project, field and excluded area, where the project total is
    /// the field total minus the excluded total. Then come an optional map, a field count heading
    /// and one expandable panel per field.
    /// </summary>
    private void BuildProjectArea(RenderTreeBuilder builder)
    {
        var area = projectDesignReviewPlan.ProjectArea;

        AddText(builder, 0, "Farm/Ranch", "mt-4 mb-3");
        AddValueRow(builder, 1, "center-content-vertical mb-2", "Farm/Ranch Name: ", null, "text-right ml-2", area.Name);
        AddValueRow(builder, 2, "center-content-vertical mb-2", "Total Project Area:", null, "text-left ml-2", GetReportedArea());
        AddValueRow(builder, 3, "center-content-vertical mb-2", "Total Field Area:", null, "text-left ml-2", GetComputedArea());
        AddValueRow(builder, 4, "center-content-vertical mb-2", "Total Excluded Area:", null, "text-left ml-2", GetExcludedArea());

        // The map is added only when at least one field exists. Its component reference is kept in
        // map, and its options come from mapOptions.
        if (area.Fields.Any())
        {
            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "class", "h-265 mb-4 mt-4");
            builder.OpenComponent<GoogleMap>(7);
            builder.AddAttribute(8, "Id", "map");
            builder.AddAttribute(9, "Options", mapOptions);
            builder.AddAttribute(10, "Height", "100%");
            // The after-init handler is bound to this component, so it re-renders when the map
            // finishes initialising.
            builder.AddAttribute(11, "OnAfterInit", EventCallback.Factory.Create(this, OnMapAfterInit));
            builder.AddComponentReferenceCapture(12, component => map = (GoogleMap)component);
            builder.CloseComponent();
            builder.CloseElement();
        }

        builder.OpenElement(13, "div");
        builder.AddAttribute(14, "class", "center-content-vertical mt-8 mb-8");
        AddBoldText(builder, 15, "Fields ", Typo.h6, "mr-2");
        builder.OpenComponent<MudText>(16);
        builder.AddAttribute(17, "Typo", Typo.subtitle1);
        builder.AddAttribute(18, "ChildContent", (RenderFragment)(text =>
        {
            text.AddContent(0, "(Total: ");
            // Count is read without a null check, so this heading expects a non-null field list.
            text.AddContent(1, projectDesignReviewPlan.ProjectArea.Fields.Count);
            text.AddContent(2, ")");
        }));
        builder.CloseComponent();
        builder.CloseElement();

        // The panel list is skipped for a missing or empty field list, leaving only the "(Total:
        // 0)" heading.
        if (area.Fields != null && area.Fields.Count > 0)
        {
            builder.OpenComponent<MudExpansionPanels>(19);
            builder.AddAttribute(20, "Elevation", 0);
            builder.AddAttribute(21, "ChildContent", (RenderFragment)BuildFieldPanels);
            builder.CloseComponent();
        }
    }

    /// <summary>
    /// Builds one divider and one expansion panel per field, all reusing the same sequence numbers
    /// inside the loop.
    /// </summary>
    private void BuildFieldPanels(RenderTreeBuilder builder)
    {
        for (var i = 0; i < projectDesignReviewPlan.ProjectArea.Fields.Count; i++)
        {
            // Copies the loop counter, because the lambdas below run later and would otherwise all
            // see the counter's final value, which is past the end of the list.
            var index = i;
            // Panels are titled from 1, so the first field shows "1".
            var count = index + 1;
            // Adds a collapsed entry for any field index not yet tracked. Entries already present
            // keep their state across renders.
            if (!isPanelExpanded.ContainsKey(index))
                isPanelExpanded.Add(index, false);

            builder.OpenComponent<MudDivider>(0);
            builder.AddAttribute(1, "Class", "h-2");
            builder.CloseComponent();

            builder.OpenComponent<MudExpansionPanel>(2);
            // Passes the new expanded state and this panel's field index to ExpandedChanged.
            builder.AddAttribute(3, "ExpandedChanged", EventCallback.Factory.Create<bool>(this, expanded => ExpandedChanged(expanded, index)));
            builder.AddAttribute(4, "HideIcon", true);
            builder.AddAttribute(5, "TitleContent", (RenderFragment)(title =>
            {
                title.OpenElement(0, "div");
                title.AddAttribute(1, "class", "spread-content");
                title.OpenElement(2, "div");
                title.AddAttribute(3, "class", "d-flex align-center");
                title.OpenComponent<MudIcon>(4);
                title.AddAttribute(5, "Class", "mr-4");
                // The chevron icon follows the stored expanded flag for this panel, not the
                // panel's own internal state.
                title.AddAttribute(6, "Icon", isPanelExpanded.ElementAt(index).Value ? PanelOpenIcon : PanelClosedIcon);
                title.CloseComponent();
                title.OpenComponent<MudText>(7);
                title.AddAttribute(8, "Class", "expansion-header-text-icon");
                title.AddAttribute(9, "ChildContent", (RenderFragment)(text => text.AddContent(0, count.ToString())));
                title.CloseComponent();
                title.CloseElement();
                title.CloseElement();
            }));
            builder.AddAttribute(6, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenComponent<ProjectAreaFieldView>(0);
                // The field is read by index when the child content renders, so it reflects the
                // current list at that moment.
                content.AddAttribute(1, "ProjectAreaFieldFormInput", projectDesignReviewPlan.ProjectArea.Fields[index]);
                content.AddAttribute(2, "DisplayUnit", projectDesignReviewPlan.ProjectArea.DisplayUnit);
                // The boundaries and excluded boundaries callbacks both call DownloadBoundaries
                // with the same field.
                content.AddAttribute(3, "OnDownloadBoundariesDocument", EventCallback.Factory.Create(this,
                    () => DownloadBoundaries(projectDesignReviewPlan.ProjectArea.Fields[index])));
                content.AddAttribute(4, "OnDownloadExludedBoundariesDocument", EventCallback.Factory.Create(this,
                    () => DownloadBoundaries(projectDesignReviewPlan.ProjectArea.Fields[index])));
                content.AddAttribute(5, "OnDownloadProjectAreaOwnershipDocument", EventCallback.Factory.Create(this,
                    () => OnDownloadOwnershipDocument(projectDesignReviewPlan.ProjectArea.Fields[index].OwnershipDocuments)));
                content.AddAttribute(6, "OnDownloadProjectAreaPermissionDocument", EventCallback.Factory.Create(this,
                    () => OnDownloadPermissionDocument(projectDesignReviewPlan.ProjectArea.Fields[index].PermissionDocument)));
                content.CloseComponent();
            }));
            builder.CloseComponent();
        }
    }

    /// <summary>
    /// The section counts as applicable only when a proof document path is stored, and that file is
    /// downloaded as a zip archive.
    /// </summary>
    private void BuildEligibilityStatement(RenderTreeBuilder builder)
    {
        if (!string.IsNullOrEmpty(projectDesignReviewPlan.ProjectPriorConditions.ProofDocuments))
        {
            AddBoldText(builder, 0, "Supporting Documents", Typo.subtitle2, "mt-4 mb-2");
            AddDownloadButton(builder, 1, "DOWNLOAD SUPPORTING DOCUMENTS", "DOWNLOADING SUPPORTING DOCUMENTS",
                () => DownloadFile(projectDesignReviewPlan.ProjectPriorConditions.ProofDocuments, "Proof Document.zip", "application/zip", project.TitleComponents.Entity));
            AddLastUpdated(builder, 2, projectDesignReviewPlan.ProjectPriorConditions.UpdatedAt, "font-italic mb-5 mt-2");
        }
        else
        {
            AddText(builder, 3, "Not Applicable", "mt-4 mb-5");
        }
    }

    /// <summary>
    /// Whether the section applies depends only on the Requires flag, not on whether a summary path
    /// is present.
    /// </summary>
    private void BuildRegulation(RenderTreeBuilder builder)
    {
        if (projectDesignReviewPlan.ProjectRegulation.Requires)
        {
            AddBoldText(builder, 0, "Supporting Documents", Typo.subtitle2, "mt-4 mb-2");
            AddDownloadButton(builder, 1, "DOWNLOAD SUPPORTING DOCUMENTS", "DOWNLOADING SUPPORTING DOCUMENTS",
                () => DownloadFile(projectDesignReviewPlan.ProjectRegulation.Summary, "Regulation Summary Government Id.pdf", "application/pdf", project.TitleComponents.Entity));
            AddLastUpdated(builder, 2, projectDesignReviewPlan.ProjectRegulation.SummaryUploadedAt, "font-italic mb-5 mt-2");
        }
        else
        {
            AddText(builder, 3, "Not Applicable", "mt-4 mb-5");
        }
    }

    /// <summary>
    /// Wraps one titled panel in its own panel group. The header icon is chosen from the isOpen
    /// value captured at render time, and setOpen runs through an EventCallback on this component.
    /// Changing the flag therefore causes a re-render that swaps the icon between the collapse and
    /// expand glyphs.
    /// </summary>
    private void AddExpansionSection(RenderTreeBuilder builder, int sequence, string title, bool isOpen, Action<bool> setOpen, RenderFragment content)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<MudExpansionPanels>(0);
        builder.AddAttribute(1, "Class", "mt-8");
        builder.AddAttribute(2, "Elevation", 0);
        builder.AddAttribute(3, "ChildContent", (RenderFragment)(panels =>
        {
            panels.OpenComponent<MudExpansionPanel>(0);
            panels.AddAttribute(1, "Class", "pa-1");
            panels.AddAttribute(2, "HideIcon", true);
            panels.AddAttribute(3, "Expanded", isOpen);
            panels.AddAttribute(4, "ExpandedChanged", EventCallback.Factory.Create<bool>(this, setOpen));
            panels.AddAttribute(5, "TitleContent", (RenderFragment)(header =>
            {
                header.OpenElement(0, "div");
                header.AddAttribute(1, "class", "d-flex");
                AddBoldText(header, 2, title, Typo.h6, null);
                header.OpenComponent<MudIcon>(3);
                header.AddAttribute(4, "Icon", isOpen ? CollapseIcon : ExpandIcon);
                header.AddAttribute(5, "class", "ml-auto");
                header.CloseComponent();
                header.CloseElement();
            }));
            panels.AddAttribute(6, "ChildContent", content);
            panels.CloseComponent();
        }));
        builder.CloseComponent();
        builder.CloseRegion();
    }

    /// <summary>
    /// Only one click handler is ever set. When flex is true, the button gets a d-flex class and an
    /// EventCallback&lt;string&gt; bound to this component. When flex is false, it gets the raw
    /// Func&lt;Task&gt; as OnClickFunc. Fixed sequence numbers keep each attribute's identity
    /// stable whichever branch runs.
    /// </summary>
    private void AddDownloadButton(RenderTreeBuilder builder, int sequence, string text, string loadingText, Func<Task> onClick, bool flex = true)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<LoadingButton>(0);
        builder.AddAttribute(1, "ShowIcon", true);
        builder.AddAttribute(2, "Icon", DownloadIcon);
        builder.AddAttribute(3, "ButtonType", ButtonType.Button);
        builder.AddAttribute(4, "Variant", Variant.Filled);
        builder.AddAttribute(5, "Color", Color.Primary);
        if (flex)
        {
            builder.AddAttribute(6, "Class", "d-flex");
            builder.AddAttribute(7, "OnClick", EventCallback.Factory.Create<string>(this, onClick));
        }
        else
        {
            builder.AddAttribute(8, "OnClickFunc", onClick);
        }
        builder.AddAttribute(9, "Text", text);
        builder.AddAttribute(10, "LoadingText", loadingText);
        builder.CloseComponent();
        builder.CloseRegion();
    }

    /// <summary>
    /// Renders a bold label next to a value in one div. The value goes through AddContent, so any
    /// object is shown through its string form.
    /// </summary>
    private static void AddValueRow(RenderTreeBuilder builder, int sequence, string rowClass, string label, string? labelClass, string valueClass, object? value)
    {
        builder.OpenRegion(sequence);
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", rowClass);
        AddBoldText(builder, 2, label, Typo.subtitle2, labelClass);
        builder.OpenComponent<MudText>(3);
        builder.AddAttribute(4, "Class", valueClass);
        builder.AddAttribute(5, "Typo", Typo.subtitle2);
        builder.AddAttribute(6, "ChildContent", (RenderFragment)(text => text.AddContent(0, value)));
        builder.CloseComponent();
        builder.CloseElement();
        builder.CloseRegion();
    }

    /// <summary>
    /// The text is wrapped in a bold tag and added as raw markup, not encoded text. Every caller
    /// here passes a literal label.
    /// </summary>
    private static void AddBoldText(RenderTreeBuilder builder, int sequence, string text, Typo typo, string? cssClass)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<MudText>(0);
        builder.AddAttribute(1, "Typo", typo);
        // A null class adds no Class attribute at all, which leaves MudText's own default in
        // place.
        if (cssClass is not null)
            builder.AddAttribute(2, "Class", cssClass);
        builder.AddAttribute(3, "ChildContent", (RenderFragment)(content => content.AddMarkupContent(0, "<b>" + text + "</b>")));
        builder.CloseComponent();
        builder.CloseRegion();
    }

    private static void AddText(RenderTreeBuilder builder, int sequence, string text, string cssClass)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<MudText>(0);
        builder.AddAttribute(1, "Class", cssClass);
        builder.AddAttribute(2, "Typo", Typo.subtitle2);
        builder.AddAttribute(3, "ChildContent", (RenderFragment)(content => content.AddContent(0, text)));
        builder.CloseComponent();
        builder.CloseRegion();
    }

    /// <summary>
    /// Converts the long timestamp with LongExtensions.ToLocalDateTime and passes the result to the
    /// ToLocal component, which renders the time after a fixed "Last Updated At: " label.
    /// </summary>
    private static void AddLastUpdated(RenderTreeBuilder builder, int sequence, long timestamp, string cssClass)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<MudText>(0);
        builder.AddAttribute(1, "Typo", Typo.subtitle2);
        builder.AddAttribute(2, "Class", cssClass);
        builder.AddAttribute(3, "ChildContent", (RenderFragment)(content =>
        {
            content.AddMarkupContent(0, "Last Updated At: ");
            content.OpenComponent<ToLocal>(1);
            content.AddAttribute(2, "DateTime", LongExtensions.ToLocalDateTime(timestamp));
            content.CloseComponent();
        }));
        builder.CloseComponent();
        builder.CloseRegion();
    }

    /// <summary>
    /// Draws a card with a header row of two placeholders, a 40-wide one and a 20-wide one, both 40
    /// pixels high. One placeholder line follows for each tuple, so passing (80, 40) and (40, 20)
    /// gives two lines below the header.
    /// </summary>
    private static void AddSkeletonCard(RenderTreeBuilder builder, int sequence, params (int Width, int Height)[] lines)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<MudCard>(0);
        builder.AddAttribute(1, "Class", "mt-4");
        builder.AddAttribute(2, "ChildContent", (RenderFragment)(card =>
        {
            card.OpenComponent<MudCardContent>(0);
            card.AddAttribute(1, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenElement(0, "div");
                content.AddAttribute(1, "class", "d-flex align-items-center");
                AddSkeleton(content, 2, 40, 40, "mr-4");
                AddSkeleton(content, 3, 20, 40);
                content.CloseElement();
                // Every line reuses sequence number 4 inside the loop.
                foreach (var (width, height) in lines)
                    AddSkeleton(content, 4, width, height);
            }));
            card.CloseComponent();
        }));
        builder.CloseComponent();
        builder.CloseRegion();
    }

    /// <summary>
    /// Width is a percentage and height is in pixels, so (80, 40) becomes a Width of "80%" and a
    /// Height of "40px;".
    /// </summary>
    private static void AddSkeleton(RenderTreeBuilder builder, int sequence, int width, int height, string? cssClass = null)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<MudSkeleton>(0);
        builder.AddAttribute(1, "Width", $"{width}%");
        builder.AddAttribute(2, "Height", $"{height}px;");
        if (cssClass is not null)
            builder.AddAttribute(3, "Class", cssClass);
        builder.CloseComponent();
        builder.CloseRegion();
    }
}
