/*
 * Renders an end-anchored temporary drawer listing a MINS unit's maintenance records, built with
 * RenderTreeBuilder calls rather than markup. A caller opens the drawer through the
 * Open/OpenChanged pair and calls PrepareAsync with the unit. That method sends one MediatR
 * request for every record list, then clears one loading flag per section, so each section swaps
 * its skeleton placeholder for content as its flag drops. BuildRenderTree nests the drawer, a grid
 * and one builder per section, and these share static helpers for panels, titles, tables,
 * skeletons and the empty-state notice. Record rows download a PDF through two DownloadReport
 * overloads, and both hand the returned bytes to the download service.
 */
using BlazorDownloadFile;
using Zaldetor.CosmosDB.Extensions;
using Zaldetor.Model.AreaCalculations;
using Zaldetor.Model.Misc;
using Zaldetor.Model.MinsUnit;
using Zaldetor.Model.MinsUnit.Detectors;
using Zaldetor.Model.MinsUnit.GPSs;
using Zaldetor.Model.MinsUnit.Neutrons;
using Zaldetor.Web.UI.Commons.Client.Commands;
using Zaldetor.Web.UI.Commons.Client.Shared.Misc;
using Zaldetor.Web.UI.Shared;
using MediatR;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;

namespace Zaldetor.Web.UI.Commons.Client.Shared.CreditClaims.Calibration;

/// <summary>
/// Loading state lives in isLoading, which gates the whole drawer, plus one isLoading...Maintanance
/// flag per section. All of them start true, and PrepareAsync sets the per-section flags back to
/// true on each call, so skeletons show until that call's records arrive.
/// </summary>
public class CalibrationHistoryView : ComponentBase
{
    #region [ Properties ]

    /// <summary>
    /// Gets or sets the value of isOpenMinsUnitMaintanance in Shared.CreditClaims.Calibration.CalibrationHistoryView.razor.cs.
    /// </summary>
    private bool isOpenMinsUnitMaintanance = true;

    /// <summary>
    /// Gets or sets the value of isOpenGPSMaintanance in Shared.CreditClaims.Calibration.CalibrationHistoryView.razor.cs.
    /// </summary>
    private bool isOpenGPSMaintanance = true;

    /// <summary>
    /// Gets or sets the value of isOpenNeutronDetectorMaintanance in Shared.CreditClaims.Calibration.CalibrationHistoryView.razor.cs.
    /// </summary>
    private bool isOpenNeutronDetectorMaintanance = true;

    /// <summary>
    /// Gets or sets the value of isLoading in Shared.CreditClaims.Calibration.CalibrationHistoryView.razor.cs.
    /// </summary>
    private bool isLoading = true;

    /// <summary>
    /// Gets or sets the value of isLoadingMinsUnitMaintanance in Shared.CreditClaims.Calibration.CalibrationHistoryView.razor.cs.
    /// </summary>
    private bool isLoadingMinsUnitMaintanance = true;

    /// <summary>
    /// Gets or sets the value of isLoadingDetectorsMaintanance in Shared.CreditClaims.Calibration.CalibrationHistoryView.razor.cs.
    /// </summary>
    private bool isLoadingDetectorsMaintanance = true;

    /// <summary>
    /// Gets or sets the value of isLoadingAreasMaintanance in Shared.CreditClaims.Calibration.CalibrationHistoryView.razor.cs.
    /// </summary>
    private bool isLoadingAreasMaintanance = true;

    /// <summary>
    /// Gets or sets the value of isLoadingFormulasMaintanance in Shared.CreditClaims.Calibration.CalibrationHistoryView.razor.cs.
    /// </summary>
    private bool isLoadingFormulasMaintanance = true;

    /// <summary>
    /// Gets or sets the value of isLoadingGPSMaintanance in Shared.CreditClaims.Calibration.CalibrationHistoryView.razor.cs.
    /// </summary>
    private bool isLoadingGPSMaintanance = true;

    /// <summary>
    /// Gets or sets the value of isLoadingNeutronDetectorMaintanance in Shared.CreditClaims.Calibration.CalibrationHistoryView.razor.cs.
    /// </summary>
    private bool isLoadingNeutronDetectorMaintanance = true;

    /// <summary>
    /// Gets or sets the value of Open in CreditClaims.CalibrationHistoryView.razor.cs.
    /// </summary>
    [Parameter]
    public bool Open { get; set; }

    /// <summary>
    /// Gets or sets the value of OpenChanged in CreditClaims.CalibrationHistoryView.razor.cs.
    /// </summary>
    [Parameter]
    public EventCallback<bool> OpenChanged { get; set; }

    #endregion

    #region [ Services ]

    /// <summary>
    /// Gets or sets the value of DownloadFileService in Shared.CreditClaims.Calibration.CalibrationHistoryView.razor.cs.
    /// </summary>
    [Inject]
    private IBlazorDownloadFileService DownloadFileService { get; set; }

    /// <summary>
    /// Gets or sets the value of Toaster in Shared.CreditClaims.Calibration.CalibrationHistoryView.razor.cs.
    /// </summary>
    [Inject]
    private ISnackbar Toaster { get; set; }

    /// <summary>
    /// Gets or sets the value of Mediatr in Shared.CreditClaims.Calibration.CalibrationHistoryView.razor.cs.
    /// </summary>
    [Inject]
    private IMediator Mediatr { get; set; }

    /// <summary>
    /// Gets or sets the value of NavigationManager in Shared.CreditClaims.Calibration.CalibrationHistoryView.razor.cs.
    /// </summary>
    [Inject]
    private NavigationManager NavigationManager { get; set; }

    #endregion

    #region [ Variables ]

    /// <summary>
    /// Gets or sets the MINS unit whose history is shown.
    /// </summary>
    private MinsUnit minsUnit { get; set; } = new MinsUnit();

    /// <summary>
    /// Gets or sets the maintenance records of the MINS unit.
    /// </summary>
    private List<MinsUnitMaintenanceRecord> minsUnitMaintenanceRecords { get; set; } = new List<MinsUnitMaintenanceRecord>();

    /// <summary>
    /// Gets or sets the maintenance records of all detectors.
    /// </summary>
    private List<DetectorMaintenanceRecord> allDetectorsMaintenanceRecords { get; set; } = new List<DetectorMaintenanceRecord>();

    /// <summary>
    /// Gets or sets the maintenance records of all area calculations.
    /// </summary>
    private List<AreaCalculationMaintenanceRecord> allAreasMaintenanceRecords { get; set; } = new List<AreaCalculationMaintenanceRecord>();

    /// <summary>
    /// Gets or sets the maintenance records of all formulas.
    /// </summary>
    private List<Zaldetor.Model.Formulas.FormulaMaintenanceRecord> allFormulasMaintenanceRecords { get; set; } = new List<Zaldetor.Model.Formulas.FormulaMaintenanceRecord>();

    /// <summary>
    /// Gets or sets the GPS maintenance records.
    /// </summary>
    private List<Zaldetor.Model.MinsUnit.GPSs.GPSMaintenanceRecord> gpsMaintenanceRecords { get; set; } = new List<Zaldetor.Model.MinsUnit.GPSs.GPSMaintenanceRecord>();

    /// <summary>
    /// Gets or sets the neutron detector maintenance records.
    /// </summary>
    private List<Zaldetor.Model.MinsUnit.Neutrons.NeutronDetectorMaintenanceRecord> neutronDetectorMaintenanceRecords { get; set; } = new List<Zaldetor.Model.MinsUnit.Neutrons.NeutronDetectorMaintenanceRecord>();

    /// <summary>
    /// Holds the expanded state of each detector panel.
    /// </summary>
    protected Dictionary<int, bool> isPanelExpandedDetector = new Dictionary<int, bool>();

    /// <summary>
    /// Holds the expanded state of each area calculation panel.
    /// </summary>
    protected Dictionary<int, bool> isPanelExpandedArea = new Dictionary<int, bool>();

    /// <summary>
    /// Holds the expanded state of each formula panel.
    /// </summary>
    protected Dictionary<int, bool> isPanelExpandedFormula = new Dictionary<int, bool>();

    #endregion

    #region [ Event Methods ]

    /// <summary>
    /// Fired when the open state of the drawer changes.
    /// </summary>
    /// <param name="close">Parameter of type bool.</param>
    protected virtual async Task OnCloseDrawer(bool close)
    {
        // The drawer passes its new open state here, so despite the name the argument is true when
        // opening and false when closing. Storing it keeps the next render's Open attribute in
        // step.
        Open = close;
        // Raising OpenChanged lets a parent that two-way binds Open learn the new value. Without
        // it the parent would keep the old value and could pass it back down on its next render.
        await OpenChanged.InvokeAsync(Open);
    }

    #endregion

    #region [ Methods ]

    /// <summary>
    /// Call this with the unit to show. A null unit sends no request, and the drawer then shows the
    /// empty notice because isLoading has already been cleared.
    /// </summary>
    public async Task PrepareAsync(MinsUnit minsUnit)
    {
        this.minsUnit = minsUnit;
        isLoadingMinsUnitMaintanance = true;
        isLoadingDetectorsMaintanance = true;
        isLoadingAreasMaintanance = true;
        isLoadingFormulasMaintanance = true;
        isLoadingGPSMaintanance = true;
        isLoadingNeutronDetectorMaintanance = true;
        // Clearing isLoading before the request lets the unit details and the per-item detector,
        // area and formula panels render at once from the unit itself. Each records area keeps its
        // own skeleton until its flag below is cleared.
        isLoading = false;

        // Asks for a render now, so the details appear before the request below is awaited.
        StateHasChanged();

        if (minsUnit is not null)
        {
            // One request fetches every record list. The id lists are taken from the unit's
            // AreaCalculations, Detectors and Formulas as they are at this moment.
            var response = await Mediatr.Send(new GetCalibrationHistoriesRequestCommand
            {
                MinsUnitId = minsUnit.Id,
                AreaElements = minsUnit.AreaCalculations.Select(x => x.Id).ToList(),
                DetectorIds = minsUnit.Detectors.Select(x => x.Id).ToList(),
                FormulaElements = minsUnit.Formulas.Select(x => x.Id).ToList()
            });

            // On failure the method returns with every per-section flag still true, so those
            // sections keep their skeletons and an error message is shown.
            if (!response.Data.IsSuccess)
            {
                Toaster.Add("Failed to load calibration history. Please, try again later.", Severity.Error);
                return;
            }

            // Each list is assigned before its flag is cleared, so a render never sees a cleared
            // flag paired with the previous list. The StateHasChanged after each pair asks Blazor
            // to render the updated section.
            minsUnitMaintenanceRecords = response.Data.MinsUnits;
            isLoadingMinsUnitMaintanance = false;
            StateHasChanged();

            allDetectorsMaintenanceRecords = response.Data.Detectors;
            isLoadingDetectorsMaintanance = false;
            StateHasChanged();

            allAreasMaintenanceRecords = response.Data.Areas;
            isLoadingAreasMaintanance = false;
            StateHasChanged();

            allFormulasMaintenanceRecords = response.Data.Formulas;
            isLoadingFormulasMaintanance = false;
            StateHasChanged();

            gpsMaintenanceRecords = response.Data.GPSRecords;
            isLoadingGPSMaintanance = false;
            StateHasChanged();

            neutronDetectorMaintenanceRecords = response.Data.Neutrons;
            isLoadingNeutronDetectorMaintanance = false;
            StateHasChanged();
        }
    }

    /// <summary>
    /// Used by the MINS unit table. It sends the whole record, the unit name and the app's base URI
    /// so the handler builds the PDF, then saves the returned bytes as reportDocument.pdf.
    /// </summary>
    private async Task DownloadReport(MinsUnitMaintenanceRecord maintenanceRecord)
    {
        var response = await Mediatr.Send(new GetMinsUnitMaintenanceRecordRequestCommand
        {
            MinsUnitRecord = maintenanceRecord,
            MinsUnitName = minsUnit?.Name,
            BaseUri = NavigationManager.BaseUri
        });

        // A failed response shows an error toast instead of a download. The path overload below
        // uses the same file name, FileMaxSizes.MB10 limit and PDF content type.
        if (response.Data.IsSuccess)
        {
            await DownloadFileService.DownloadFile("reportDocument.pdf", response.Data.Content, FileMaxSizes.MB10, "application/pdf");
        }
        else
        {
            Toaster.Add("Failed to generate PDF. Please, try again later.", Severity.Error);
        }
    }

    /// <summary>
    /// Used by the detector, area, formula, GPS and neutron tables. They pass the record's
    /// ReportDocument value as the path of a stored file to fetch.
    /// </summary>
    protected async Task DownloadReport(string url)
    {
        var response = await Mediatr.Send(new GetMinsUnitFileRequestCommand
        {
            Path = url
        });

        if (response.Data.IsSuccess)
        {
            await DownloadFileService.DownloadFile("reportDocument.pdf", response.Data.Content, FileMaxSizes.MB10, "application/pdf");
        }
        else
        {
            Toaster.Add("Failed to download file. Please, try again later.", Severity.Error);
        }
    }


    /// <summary>
    /// Records the state a detector panel reports so its title icon can follow it. Panels open
    /// through IsInitiallyExpanded, and this dictionary only drives the icon.
    /// </summary>
    protected void ExpandedChangedDetector(bool newVal, int index)
    {
        isPanelExpandedDetector[index] = newVal;
    }

    /// <summary>
    /// Same as ExpandedChangedDetector, for area calculation panels keyed by their position in
    /// minsUnit.AreaCalculations.
    /// </summary>
    protected void ExpandedChangedArea(bool newVal, int index)
    {
        isPanelExpandedArea[index] = newVal;
    }
    /// <summary>
    /// Same as ExpandedChangedDetector, for formula panels keyed by their position in
    /// minsUnit.Formulas.
    /// </summary>
    protected void ExpandedChangedFormula(bool newVal, int index)
    {
        isPanelExpandedFormula[index] = newVal;
    }

    #endregion

    #region [ Rendering ]

    /// <summary>
    /// SVG markup passed as icon content. The combined-report button uses this one.
    /// </summary>
    private const string DownloadIcon = "<g><path d=\"M0,0h24v24H0V0z\" fill=\"none\"/></g><g><path d=\"M18,2h-8L4,8v12c0,1.1,0.9,2,2,2h12c1.1,0,2-0.9,2-2V4C20,2.9,19.1,2,18,2z M12,17l-4-4h3V9.02L13,9v4h3L12,17z\"/></g>";

    /// <summary>
    /// RenderPanelTitle shows CollapseIcon while a panel is expanded and ExpandIcon while it is
    /// collapsed.
    /// </summary>
    private const string CollapseIcon = "<rect fill=\"none\" height=\"24\" width=\"24\"/><path d=\"M22,3.41l-5.29,5.29L20,12h-8V4l3.29,3.29L20.59,2L22,3.41z M3.41,22l5.29-5.29L12,20v-8H4l3.29,3.29L2,20.59L3.41,22z\"/>";

    private const string ExpandIcon = "<rect fill=\"none\" height=\"24\" width=\"24\"/><polygon points=\"21,11 21,3 13,3 16.29,6.29 6.29,16.29 3,13 3,21 11,21 7.71,17.71 17.71,7.71\"/>";

    /// <summary>
    /// Width and height pairs for the eight placeholder bars that a detailed skeleton card adds
    /// below its header row, drawn in this order. The heights are passed through as written,
    /// trailing semicolons included.
    /// </summary>
    private static readonly (string Width, string Height)[] SkeletonLines =
    {
        ("80%", "40px;"),
        ("40%", "20px;"),
        ("40%", "30px;"),
        ("40%", "30px;"),
        ("40%", "30px;"),
        ("40%", "30px;"),
        ("40%", "20px;"),
        ("60%", "30px;")
    };

    /// <summary>
    /// The drawer is 650px wide, anchored at the end edge and Temporary, so it overlays the page.
    /// Its open state comes only from the Open parameter, and every change the drawer reports is
    /// routed through OnCloseDrawer.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudDrawer>(0);
        builder.AddAttribute(1, "Width", "650px");
        builder.AddAttribute(2, "Style", "background: #FAFAFA;");
        builder.AddAttribute(3, "Elevation", 1);
        builder.AddAttribute(4, "Anchor", Anchor.End);
        builder.AddAttribute(5, "Variant", DrawerVariant.Temporary);
        builder.AddAttribute(6, "Open", Open);
        builder.AddAttribute(7, "OpenChanged", EventCallback.Factory.Create<bool>(this, OnCloseDrawer));
        builder.AddAttribute(8, "ChildContent", new RenderFragment(BuildDrawerContent));
        builder.CloseComponent();
    }

    private void BuildDrawerContent(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "w-100 p-2");
        builder.OpenComponent<MudText>(2);
        builder.AddAttribute(3, "Typo", Typo.h6);
        builder.AddAttribute(4, "Class", "p-3 mt-3");
        builder.AddAttribute(5, "ChildContent", MarkupTitle("<b>MINS Maintenance History</b>"));
        builder.CloseComponent();

        // Before PrepareAsync runs, isLoading is true and the grid renders skeletons. Afterwards a
        // null unit shows the empty notice in place of the grid.
        if (!isLoading && minsUnit is null)
        {
            // The two branches use distinct sequence numbers, 6 and 8, so the diff treats the
            // notice and the grid as different frames when switching between them.
            RenderNothingHere(builder, 6);
        }
        else
        {
            builder.OpenComponent<MudGrid>(8);
            builder.AddAttribute(9, "ChildContent", new RenderFragment(BuildGridContent));
            builder.CloseComponent();
        }

        builder.CloseElement();
    }

    /// <summary>
    /// Lays the sections out as full-width grid items, with an empty item between each pair for
    /// spacing. Starting points ten apart leave room for the three numbers RenderGridItem uses
    /// after its own sequence.
    /// </summary>
    private void BuildGridContent(RenderTreeBuilder builder)
    {
        RenderGridItem(builder, 0, null, BuildUnitDetails);
        RenderGridItem(builder, 10, null, null);
        RenderGridItem(builder, 20, null, BuildMinsUnitSection);
        RenderGridItem(builder, 30, null, null);
        RenderGridItem(builder, 40, null, BuildDetectorsSection);
        RenderGridItem(builder, 50, null, null);
        RenderGridItem(builder, 60, null, BuildAreasSection);
        RenderGridItem(builder, 70, null, null);
        RenderGridItem(builder, 80, null, BuildFormulasSection);
        RenderGridItem(builder, 90, null, null);
        RenderGridItem(builder, 100, null, BuildGpsSection);
        RenderGridItem(builder, 110, null, null);
        RenderGridItem(builder, 120, null, BuildNeutronSection);
        RenderGridItem(builder, 130, null, null);
    }

    /// <summary>
    /// Shows a plain skeleton until PrepareAsync has run, then the unit's name and id and the
    /// combined-report button.
    /// </summary>
    private void BuildUnitDetails(RenderTreeBuilder builder)
    {
        if (isLoading)
        {
            RenderSkeletonCard(builder, 0, false);
            return;
        }

        builder.OpenComponent<MudPaper>(10);
        builder.AddAttribute(11, "Class", "pa-4 mt-1");
        builder.AddAttribute(12, "Elevation", 0);
        builder.AddAttribute(13, "ChildContent", new RenderFragment(paper =>
        {
            paper.OpenComponent<MudText>(0);
            paper.AddAttribute(1, "Typo", Typo.h6);
            paper.AddAttribute(2, "Class", "mb-8");
            paper.AddAttribute(3, "ChildContent", MarkupTitle("<b>MINS Unit Details</b>"));
            paper.CloseComponent();
            RenderDetail(paper, 10, "<b>Cart Name</b>", minsUnit?.Name);
            RenderDetail(paper, 20, "<b>Cart Id</b>", minsUnit?.Id);
            RenderCombinedReportButton(paper, 30);
        }));
        builder.CloseComponent();
    }

    private void BuildMinsUnitSection(RenderTreeBuilder builder)
    {
        // Unlike the detector, area and formula sections, this one also waits on its own records
        // flag. Its single panel holds only records, so there is nothing to show beforehand.
        if (isLoading || isLoadingMinsUnitMaintanance)
        {
            RenderSkeletonCard(builder, 0, true);
            return;
        }

        // The setter lambda writes the field back when the user toggles the panel, keeping
        // Expanded and the title icon in step with it.
        RenderSectionPanel(builder, 10, isOpenMinsUnitMaintanance, value => isOpenMinsUnitMaintanance = value,
            title =>
            {
                title.OpenElement(0, "b");
                title.AddContent(1, "MINS Unit - ");
                title.AddContent(2, minsUnit?.Name);
                title.CloseElement();
            },
            content =>
            {
                RenderCombinedReportButton(content, 0);
                // MINS unit rows pass the whole record to the DownloadReport overload that
                // generates a PDF. The other sections pass a stored path instead.
                if (minsUnitMaintenanceRecords.Count != 0)
                {
                    RenderRecordTable(content, 10, minsUnitMaintenanceRecords, r => r.RecordedOn.ToDateString(), r => r.ReportDocument, r => r.Report, r => DownloadReport(r));
                    return;
                }
                RenderNothingHere(content, 20);
            });
    }

    private void BuildDetectorsSection(RenderTreeBuilder builder)
    {
        // Only isLoading is checked here because the panels come from minsUnit.Detectors. The
        // records flag is checked inside each panel, so a detector shows its title and a skeleton
        // while its records are pending.
        if (isLoading)
        {
            RenderSkeletonCard(builder, 0, true);
            return;
        }

        // When minsUnit is null, the lifted comparison against a null count is false, so the loop
        // renders nothing.
        for (var i = 0; i < minsUnit?.Detectors.Count; i++)
        {
            // Copying i is needed because the fragments below run after the loop has moved on.
            // Capturing i itself would give every panel the final loop value.
            var index = i;
            // Entries are keyed by position and only ever added, never reset. Each new position
            // therefore starts expanded, while a later PrepareAsync call keeps the states recorded
            // for the earlier unit's positions.
            if (!isPanelExpandedDetector.ContainsKey(index))
            {
                isPanelExpandedDetector.Add(index, true);
            }

            var detector = minsUnit.Detectors[index];
            // Every iteration reuses sequences 10 and 20. For an active detector named D1, the
            // title reads "Detector - D1 - Active".
            RenderGridItem(builder, 10, "mb-5", item => RenderItemPanel(item, isPanelExpandedDetector[index],
                expanded => ExpandedChangedDetector(expanded, index),
                EntityTitle("Detector - ", detector.Name, detector),
                content =>
                {
                    RenderCombinedReportButton(content, 0);
                    if (isLoadingDetectorsMaintanance)
                    {
                        RenderSkeletonCard(content, 10, false);
                        return;
                    }
                    if (allDetectorsMaintenanceRecords.Count != 0)
                    {
                        // Records are matched to this detector by DetectorId against its Id, so
                        // records for other detectors in the shared list never appear here. If
                        // nothing matches, the code falls through to the empty notice.
                        var records = allDetectorsMaintenanceRecords.Where(x => x.DetectorId == detector.Id).ToList();
                        if (records.Count > 0)
                        {
                            RenderRecordTable(content, 20, records, r => r.RecordedOn.ToDateString(), r => r.ReportDocument, r => r.Report, r => DownloadReport(r.ReportDocument));
                            return;
                        }
                    }
                    RenderNothingHere(content, 30);
                }));
            RenderGridItem(builder, 20, null, null);
        }
    }

    private void BuildAreasSection(RenderTreeBuilder builder)
    {
        if (isLoading)
        {
            RenderSkeletonCard(builder, 0, true);
            return;
        }

        // Same layout as the detector section, with its own expansion dictionary and loading flag.
        for (var i = 0; i < minsUnit?.AreaCalculations.Count; i++)
        {
            var index = i;
            if (!isPanelExpandedArea.ContainsKey(index))
            {
                isPanelExpandedArea.Add(index, true);
            }

            var area = minsUnit.AreaCalculations[index];
            RenderGridItem(builder, 10, "mb-5", item => RenderItemPanel(item, isPanelExpandedArea[index],
                expanded => ExpandedChangedArea(expanded, index),
                EntityTitle("Area Calculation - ", area.ElementName, area),
                content =>
                {
                    RenderCombinedReportButton(content, 0);
                    if (isLoadingAreasMaintanance)
                    {
                        RenderSkeletonCard(content, 10, false);
                        return;
                    }
                    if (allAreasMaintenanceRecords.Count != 0)
                    {
                        // Area records are matched on Element rather than on Id, so two area
                        // calculations with the same Element value list the same records.
                        var records = allAreasMaintenanceRecords.Where(x => x.Element == area.Element).ToList();
                        if (records.Count > 0)
                        {
                            RenderRecordTable(content, 20, records, r => r.RecordedOn.ToDateString(), r => r.ReportDocument, r => r.Report, r => DownloadReport(r.ReportDocument));
                            return;
                        }
                    }
                    RenderNothingHere(content, 30);
                }));
            RenderGridItem(builder, 20, null, null);
        }
    }

    private void BuildFormulasSection(RenderTreeBuilder builder)
    {
        if (isLoading)
        {
            RenderSkeletonCard(builder, 0, true);
            return;
        }

        // Same layout as the detector section, with its own expansion dictionary and loading flag.
        for (var i = 0; i < minsUnit?.Formulas.Count; i++)
        {
            var index = i;
            if (!isPanelExpandedFormula.ContainsKey(index))
            {
                isPanelExpandedFormula.Add(index, true);
            }

            var formula = minsUnit.Formulas[index];
            RenderGridItem(builder, 10, "mb-5", item => RenderItemPanel(item, isPanelExpandedFormula[index],
                expanded => ExpandedChangedFormula(expanded, index),
                EntityTitle("Formula - ", formula.ElementName, formula),
                content =>
                {
                    RenderCombinedReportButton(content, 0);
                    if (isLoadingFormulasMaintanance)
                    {
                        RenderSkeletonCard(content, 10, false);
                        return;
                    }
                    if (allFormulasMaintenanceRecords.Count != 0)
                    {
                        // Formula records are likewise matched on Element, not on Id.
                        var records = allFormulasMaintenanceRecords.Where(x => x.Element == formula.Element).ToList();
                        if (records.Count > 0)
                        {
                            RenderRecordTable(content, 20, records, r => r.RecordedOn.ToDateString(), r => r.ReportDocument, r => r.Report, r => DownloadReport(r.ReportDocument));
                            return;
                        }
                    }
                    RenderNothingHere(content, 30);
                }));
            RenderGridItem(builder, 20, null, null);
        }
    }

    private void BuildGpsSection(RenderTreeBuilder builder)
    {
        // Like the MINS unit section, the GPS section is a single panel and waits on its own
        // records flag.
        if (isLoading || isLoadingGPSMaintanance)
        {
            RenderSkeletonCard(builder, 0, true);
            return;
        }

        RenderSectionPanel(builder, 10, isOpenGPSMaintanance, value => isOpenGPSMaintanance = value,
            MarkupTitle("<b>GPS</b>"),
            content =>
            {
                RenderCombinedReportButton(content, 0);
                if (gpsMaintenanceRecords.Count != 0)
                {
                    RenderRecordTable(content, 10, gpsMaintenanceRecords, r => r.RecordedOn.ToDateString(), r => r.ReportDocument, r => r.Report, r => DownloadReport(r.ReportDocument));
                    return;
                }
                RenderNothingHere(content, 20);
            });
    }

    private void BuildNeutronSection(RenderTreeBuilder builder)
    {
        // Like the GPS section, this is a single panel that waits on its own records flag.
        if (isLoading || isLoadingNeutronDetectorMaintanance)
        {
            RenderSkeletonCard(builder, 0, true);
            return;
        }

        RenderSectionPanel(builder, 10, isOpenNeutronDetectorMaintanance, value => isOpenNeutronDetectorMaintanance = value,
            MarkupTitle("<b>Neutron Detector</b>"),
            content =>
            {
                RenderCombinedReportButton(content, 0);
                if (neutronDetectorMaintenanceRecords.Count != 0)
                {
                    RenderRecordTable(content, 10, neutronDetectorMaintenanceRecords, r => r.RecordedOn.ToDateString(), r => r.ReportDocument, r => r.Report, r => DownloadReport(r.ReportDocument));
                    return;
                }
                RenderNothingHere(content, 20);
            });
    }

    /// <summary>
    /// Wraps one bound MudExpansionPanel. Expanded follows the caller's field, and
    /// ExpandedChanged feeds changes back through the setter lambda, so the section's open state
    /// holds across re-renders. It numbers sequence through sequence + 2.
    /// </summary>
    private void RenderSectionPanel(RenderTreeBuilder builder, int sequence, bool isOpen, Action<bool> isOpenChanged, RenderFragment title, RenderFragment content)
    {
        builder.OpenComponent<MudExpansionPanels>(sequence);
        builder.AddAttribute(sequence + 1, "Elevation", 0);
        builder.AddAttribute(sequence + 2, "ChildContent", new RenderFragment(panels =>
        {
            panels.OpenComponent<MudExpansionPanel>(0);
            panels.AddAttribute(1, "Class", "pa-1");
            panels.AddAttribute(2, "HideIcon", true);
            panels.AddAttribute(3, "Expanded", isOpen);
            panels.AddAttribute(4, "ExpandedChanged", EventCallback.Factory.Create(this, isOpenChanged));
            panels.AddAttribute(5, "TitleContent", new RenderFragment(header => RenderPanelTitle(header, title, isOpen)));
            panels.AddAttribute(6, "ChildContent", content);
            panels.CloseComponent();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Unlike RenderSectionPanel, this panel is not bound: it opens once through
    /// IsInitiallyExpanded and then keeps its own state, while isExpanded and expandedChanged only
    /// keep the title icon in step. Its sequences start at 0 because each call builds inside its
    /// own grid item fragment.
    /// </summary>
    private void RenderItemPanel(RenderTreeBuilder builder, bool isExpanded, Action<bool> expandedChanged, RenderFragment title, RenderFragment content)
    {
        builder.OpenComponent<MudExpansionPanels>(0);
        builder.AddAttribute(1, "Elevation", 0);
        builder.AddAttribute(2, "ChildContent", new RenderFragment(panels =>
        {
            panels.OpenComponent<MudExpansionPanel>(0);
            panels.AddAttribute(1, "Class", "pa-1");
            panels.AddAttribute(2, "ExpandedChanged", EventCallback.Factory.Create(this, expandedChanged));
            panels.AddAttribute(3, "Expanded", true);
            panels.AddAttribute(4, "HideIcon", true);
            panels.AddAttribute(5, "TitleContent", new RenderFragment(header => RenderPanelTitle(header, title, isExpanded)));
            panels.AddAttribute(6, "ChildContent", content);
            panels.CloseComponent();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Places the title and a right-aligned icon in one flex row. The icon reflects the state
    /// passed in, not the panel's live state, so it stays correct only while callers record every
    /// change.
    /// </summary>
    private static void RenderPanelTitle(RenderTreeBuilder builder, RenderFragment title, bool isExpanded)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "d-flex align-center");
        builder.OpenComponent<MudText>(2);
        builder.AddAttribute(3, "Typo", Typo.h6);
        builder.AddAttribute(4, "ChildContent", title);
        builder.CloseComponent();
        builder.OpenComponent<MudIcon>(5);
        builder.AddAttribute(6, "Style", "width: 22.85px; height: 20px;");
        builder.AddAttribute(7, "Icon", isExpanded ? CollapseIcon : ExpandIcon);
        builder.AddAttribute(8, "class", "ml-auto");
        builder.CloseComponent();
        builder.CloseElement();
    }

    /// <summary>
    /// The string is added as raw markup, not as text, so tags such as &lt;b&gt; render as HTML.
    /// Every caller here passes a literal string.
    /// </summary>
    private static RenderFragment MarkupTitle(string markup) => title => title.AddMarkupContent(0, markup);

    /// <summary>
    /// Builds a bold title from a label, a name and the entity's IsActive flag. For example, an
    /// inactive formula named F1 gives "Formula - F1 - Deactivated".
    /// </summary>
    private static RenderFragment EntityTitle(string label, string name, CosmosEntity entity) => title =>
    {
        title.OpenElement(0, "b");
        title.AddContent(1, label);
        title.AddContent(2, name);
        title.AddContent(3, " - ");
        title.AddContent(4, entity.IsActive ? "Active" : "Deactivated");
        title.CloseElement();
    };

    /// <summary>
    /// Every item spans all 12 columns at the lg breakpoint, so sections stack vertically. A null
    /// class or null content leaves that attribute out, which is how the empty spacer items are
    /// made.
    /// </summary>
    private static void RenderGridItem(RenderTreeBuilder builder, int sequence, string cssClass, RenderFragment content)
    {
        builder.OpenComponent<MudItem>(sequence);
        builder.AddAttribute(sequence + 1, "lg", 12);
        if (cssClass is not null)
        {
            builder.AddAttribute(sequence + 2, "Class", cssClass);
        }
        if (content is not null)
        {
            builder.AddAttribute(sequence + 3, "ChildContent", content);
        }
        builder.CloseComponent();
    }

    /// <summary>
    /// Renders a label and a value side by side. The label is treated as markup, while the value
    /// goes through AddContent as an object and is shown as text. Uses sequence through sequence +
    /// 8.
    /// </summary>
    private static void RenderDetail(RenderTreeBuilder builder, int sequence, string label, object value)
    {
        builder.OpenElement(sequence, "div");
        builder.AddAttribute(sequence + 1, "class", "center-content-vertical mb-5 mt-5");
        builder.OpenComponent<MudText>(sequence + 2);
        builder.AddAttribute(sequence + 3, "Class", "w-25");
        builder.AddAttribute(sequence + 4, "Typo", Typo.subtitle1);
        builder.AddAttribute(sequence + 5, "ChildContent", MarkupTitle(label));
        builder.CloseComponent();
        builder.OpenComponent<MudText>(sequence + 6);
        builder.AddAttribute(sequence + 7, "Typo", Typo.subtitle1);
        builder.AddAttribute(sequence + 8, "ChildContent", new RenderFragment(text => text.AddContent(0, value)));
        builder.CloseComponent();
        builder.CloseElement();
    }

    /// <summary>
    /// Uses sequence through sequence + 8, so callers that add content after it start at sequence +
    /// 10 or later.
    /// </summary>
    private static void RenderCombinedReportButton(RenderTreeBuilder builder, int sequence)
    {
        builder.OpenComponent<LoadingButton>(sequence);
        builder.AddAttribute(sequence + 1, "Class", "mb-5 d-flex justify-content-start");
        builder.AddAttribute(sequence + 2, "ButtonType", ButtonType.Button);
        builder.AddAttribute(sequence + 3, "Variant", Variant.Filled);
        builder.AddAttribute(sequence + 4, "Color", Color.Primary);
        builder.AddAttribute(sequence + 5, "ShowIcon", true);
        builder.AddAttribute(sequence + 6, "Icon", DownloadIcon);
        builder.AddAttribute(sequence + 7, "Text", "Download Combined Report");
        builder.AddAttribute(sequence + 8, "LoadingText", "Downloading...");
        builder.CloseComponent();
    }

    /// <summary>
    /// The shared "No Records Found!" notice, used both for sections without records and for a null
    /// unit.
    /// </summary>
    private static void RenderNothingHere(RenderTreeBuilder builder, int sequence)
    {
        builder.OpenComponent<NothingHere>(sequence);
        builder.AddAttribute(sequence + 1, "Text", "No Records Found!");
        builder.CloseComponent();
    }

    private static void RenderSkeleton(RenderTreeBuilder builder, int sequence, string width, string height, string cssClass = null)
    {
        builder.OpenComponent<MudSkeleton>(sequence);
        builder.AddAttribute(sequence + 1, "Width", width);
        builder.AddAttribute(sequence + 2, "Height", height);
        if (cssClass is not null)
        {
            builder.AddAttribute(sequence + 3, "Class", cssClass);
        }
        builder.CloseComponent();
    }

    /// <summary>
    /// Always draws a header row of two bars; when detailed is true, the SkeletonLines bars are
    /// added beneath it. Each skeleton in the loop reuses sequence 10, as repeated frames in a loop
    /// may.
    /// </summary>
    private static void RenderSkeletonCard(RenderTreeBuilder builder, int sequence, bool detailed)
    {
        builder.OpenComponent<MudCard>(sequence);
        builder.AddAttribute(sequence + 1, "ChildContent", new RenderFragment(card =>
        {
            card.OpenComponent<MudCardContent>(0);
            card.AddAttribute(1, "ChildContent", new RenderFragment(content =>
            {
                content.OpenElement(0, "div");
                content.AddAttribute(1, "class", "d-flex align-items-center");
                RenderSkeleton(content, 2, "40%", "40px;", "mr-4");
                RenderSkeleton(content, 6, "60%", "40px;");
                content.CloseElement();

                if (detailed)
                {
                    foreach (var line in SkeletonLines)
                    {
                        RenderSkeleton(content, 10, line.Width, line.Height);
                    }
                }
            }));
            card.CloseComponent();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// A generic two-column table used by every section. The selector delegates let one helper read
    /// different record types, and rows follow the list's order.
    /// </summary>
    private static void RenderRecordTable<TRecord>(RenderTreeBuilder builder, int sequence, List<TRecord> records,
        Func<TRecord, string> recordedOn, Func<TRecord, string> reportDocument, Func<TRecord, object> report, Func<TRecord, Task> download)
    {
        builder.OpenComponent<MudTable<TRecord>>(sequence);
        builder.AddAttribute(sequence + 1, "Elevation", 2);
        builder.AddAttribute(sequence + 2, "Class", "mt-5 table-text-align-left");
        builder.AddAttribute(sequence + 3, "Items", records);
        // The w-45 and w-55 classes size the date column and the action column.
        builder.AddAttribute(sequence + 4, "ColGroup", new RenderFragment(cols => cols.AddMarkupContent(0, "<col class=\"w-45\"><col class=\"w-55\">")));
        builder.AddAttribute(sequence + 5, "HeaderContent", new RenderFragment(header =>
        {
            header.OpenComponent<MudTh>(0);
            header.AddAttribute(1, "ChildContent", new RenderFragment(th => th.AddContent(0, "Recorded On")));
            header.CloseComponent();
            // The second header cell is left empty above the download column.
            header.OpenComponent<MudTh>(2);
            header.CloseComponent();
        }));
        builder.AddAttribute(sequence + 6, "RowTemplate", new RenderFragment<TRecord>(record => row =>
        {
            row.OpenComponent<MudTd>(0);
            row.AddAttribute(1, "ChildContent", new RenderFragment(cell => cell.AddContent(0, recordedOn(record))));
            row.CloseComponent();
            row.OpenComponent<MudTd>(2);
            row.AddAttribute(3, "ChildContent", new RenderFragment(cell =>
            {
                // A row with a non-empty ReportDocument gets a button that awaits the supplied
                // download delegate. Otherwise the Report value is shown as plain text in that
                // cell.
                if (!string.IsNullOrEmpty(reportDocument(record)))
                {
                    cell.OpenComponent<LoadingButton>(0);
                    cell.AddAttribute(1, "ButtonType", ButtonType.Button);
                    cell.AddAttribute(2, "Variant", Variant.Filled);
                    cell.AddAttribute(3, "Color", Color.Success);
                    cell.AddAttribute(4, "OnClickFunc", new Func<Task>(() => download(record)));
                    cell.AddAttribute(5, "Text", "DOWNLOAD REPORT");
                    cell.AddAttribute(6, "LoadingText", "DOWNLOADING REPORT");
                    cell.CloseComponent();
                    return;
                }
                cell.AddContent(7, report(record));
            }));
            row.CloseComponent();
        }));
        builder.CloseComponent();
    }

    #endregion

}
