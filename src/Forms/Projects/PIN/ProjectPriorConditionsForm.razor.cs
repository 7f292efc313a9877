/*
 * Builds, in C# instead of markup, a MudBlazor grid bound to the parent's
 * ProjectPriorConditionsInput and SelectModel. The grid holds a heading, an info alert, a land-use
 * checkbox list with a free-text field, ten yes/no radio questions and a zip uploader. Below the
 * uploader it shows either a download button with the last upload time or a "no documents" note.
 * Every input writes straight into those parameter objects, so the parent reads the answers from
 * them. The parent decides when the land-use error is requested and does the actual download
 * through OnDownloadDocumentation. IsEditable disables, hides or makes read-only each input.
 */
using System.Linq.Expressions;
using Zaldetor.CosmosDB.Extensions;
using Zaldetor.Web.UI.Commons.Client.Forms.Projects.PIN.Model;
using Zaldetor.Web.UI.Commons.Client.Shared.Misc;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;

namespace Zaldetor.Web.UI.Commons.Client.Forms.Projects.PIN;
#pragma warning disable CA2007

public class ProjectPriorConditionsForm : ComponentBase
{
    /// <summary>
    /// Placeholder until the first render, when the reference capture in the uploader fragment
    /// swaps in the live FileUpload instance; OnInputFileChangedDocument uses it to clear rejected
    /// files.
    /// </summary>
    private Input.FileUpload fileUpload = new();

    [Parameter]
    public bool ShowEditInfoText { get; set; }
    [Parameter]
    public EventCallback OnDownloadDocumentation { get; set; }
    /// <summary>
    /// Set by the parent to ask for the land-use error, which RenderLandUse shows only while no
    /// land use is ticked.
    /// </summary>
    [Parameter]
    public bool LandUseError { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Sequence numbers are fixed per source location so Blazor can diff renders; each
        // RenderFragment lambda is its own frame scope, so numbering restarts at 0 inside nested
        // ChildContent.
        builder.OpenComponent<MudGrid>(0);
        builder.AddAttribute(1, "ChildContent", (RenderFragment)(grid =>
        {
            grid.OpenComponent<MudItem>(2);
            grid.AddAttribute(3, "lg", 12);
            grid.AddAttribute(4, "ChildContent", (RenderFragment)(item =>
            {
                item.OpenComponent<MudText>(0);
                item.AddAttribute(1, "Typo", Typo.h5);
                item.AddAttribute(2, "ChildContent", Bold("Conditions Prior to Project Initiation"));
                item.CloseComponent();
                item.OpenComponent<MudText>(3);
                item.AddAttribute(4, "Typo", Typo.subtitle1);
                item.AddAttribute(5, "Class", "mb-3");
                item.AddAttribute(6, "ChildContent", (RenderFragment)(text => text.AddContent(0, "Conditions Prior to Project Initiation")));
                item.CloseComponent();
            }));
            grid.CloseComponent();

            grid.OpenComponent<MudItem>(5);
            grid.AddAttribute(6, "lg", 12);
            grid.AddAttribute(7, "ChildContent", (RenderFragment)(item =>
            {
                item.OpenComponent<MudAlert>(0);
                item.AddAttribute(1, "Class", "mb-4");
                item.AddAttribute(2, "Severity", Severity.Info);
                item.AddAttribute(3, "ChildContent", (RenderFragment)(alert => alert.AddContent(0, "The baseline period statement should be provided for 3 years")));
                item.CloseComponent();
            }));
            grid.CloseComponent();

            grid.OpenComponent<MudItem>(8);
            grid.AddAttribute(9, "lg", 12);
            grid.AddAttribute(10, "ChildContent", (RenderFragment)RenderLandUse);
            grid.CloseComponent();

            // Each RenderYesNoQuestion call uses three grid sequences (base, base+1, base+2), so
            // the ten calls step by 3 from 11 to 38 and the next free number is 41.
            RenderYesNoQuestion(grid, 11,
                "The land was a forest land at any point during the baseline period and is currently a forest land.",
                "is_forest_land_radio",
                () => ProjectPriorConditionsInput.IsForestLand,
                ProjectPriorConditionsInput.IsForestLand,
                value => ProjectPriorConditionsInput.IsForestLand = value);
            RenderYesNoQuestion(grid, 14,
                "During the baseline period the land was subject to the drainage of a wetland.",
                "is_drainage_radio",
                () => ProjectPriorConditionsInput.IsDrainage,
                ProjectPriorConditionsInput.IsDrainage,
                value => ProjectPriorConditionsInput.IsDrainage = value);
            RenderYesNoQuestion(grid, 17,
                "During the baseline period the land was a wetland.",
                "is_wetland_radio",
                () => ProjectPriorConditionsInput.IsWetland,
                ProjectPriorConditionsInput.IsWetland,
                value => ProjectPriorConditionsInput.IsWetland = value);
            RenderYesNoQuestion(grid, 20,
                "It is a conservation or a protected area (according to the local regulations, including forests, national parks, in heritage, indigenous protected area and/or other).",
                "is_protected_area_radio",
                () => ProjectPriorConditionsInput.IsProtectedArea,
                ProjectPriorConditionsInput.IsProtectedArea,
                value => ProjectPriorConditionsInput.IsProtectedArea = value);
            RenderYesNoQuestion(grid, 23,
                "It is possible to measure GHG sources, sinks or reservoirs in the soil of the land consistently with the requirements of this methodology.",
                "is_measurement_possible_radio",
                () => ProjectPriorConditionsInput.IsMeasurementPossible,
                ProjectPriorConditionsInput.IsMeasurementPossible,
                value => ProjectPriorConditionsInput.IsMeasurementPossible = value);
            RenderYesNoQuestion(grid, 26,
                "Attends all legal requirements during the baseline period and project activity period of pertinent local, state/province, and national legislations.",
                "attends_legal_requirements_radio",
                () => ProjectPriorConditionsInput.AttendsLegalRequirements,
                ProjectPriorConditionsInput.AttendsLegalRequirements,
                value => ProjectPriorConditionsInput.AttendsLegalRequirements = value);
            RenderYesNoQuestion(grid, 29,
                "Is owned or managed by the Project Owner or Project Proponent throughout the project activity lifetime.",
                "is_owned_radio",
                () => ProjectPriorConditionsInput.IsOwned,
                ProjectPriorConditionsInput.IsOwned,
                value => ProjectPriorConditionsInput.IsOwned = value);
            RenderYesNoQuestion(grid, 32,
                "It does provide enough and credible evidence which attend the requirements of this methodology.",
                "provides_methodology_evidence_radio",
                () => ProjectPriorConditionsInput.ProvidesMethodologyEvidence,
                ProjectPriorConditionsInput.ProvidesMethodologyEvidence,
                value => ProjectPriorConditionsInput.ProvidesMethodologyEvidence = value);
            RenderYesNoQuestion(grid, 35,
                "It predicts agricultural burning for any purpose such as waste disposal, disease control, land and crop management and/or other.",
                "predicts_agricultural_burning_radio",
                () => ProjectPriorConditionsInput.PredictsAgriculturalBurning,
                ProjectPriorConditionsInput.PredictsAgriculturalBurning,
                value => ProjectPriorConditionsInput.PredictsAgriculturalBurning = value);
            RenderYesNoQuestion(grid, 38,
                "It does supply sufficient evidence that attends the requirements of this section.",
                "provides_section_evidence_radio",
                () => ProjectPriorConditionsInput.ProvidesSectionEvidence,
                ProjectPriorConditionsInput.ProvidesSectionEvidence,
                value => ProjectPriorConditionsInput.ProvidesSectionEvidence = value);

            grid.OpenComponent<MudItem>(41);
            grid.AddAttribute(42, "lg", 12);
            grid.AddAttribute(43, "Class", "pb-0");
            grid.AddAttribute(44, "ChildContent", (RenderFragment)(item =>
            {
                item.OpenComponent<MudText>(0);
                item.AddAttribute(1, "Typo", Typo.h6);
                item.AddAttribute(2, "ChildContent", Bold("If applicable, please, provide documents and maps that support the above statements."));
                item.CloseComponent();
            }));
            grid.CloseComponent();

            grid.OpenComponent<MudItem>(45);
            grid.AddAttribute(46, "lg", 12);
            grid.AddAttribute(47, "Class", "pt-0");
            grid.AddAttribute(48, "ChildContent", (RenderFragment)(item =>
            {
                item.OpenComponent<Input.FileUpload>(0);
                item.AddAttribute(1, "ZaldetorId", "froof_documents_file_input");
                // Hides the uploader in read-only mode, while the download button below still
                // appears when a bundle exists.
                item.AddAttribute(2, "IsFileUploadVisible", IsEditable);
                item.AddAttribute(3, "Text", "Maps and documents dating at least 3 years before project activity implementation date, supporting the statement, combined into a single .zip file");
                item.AddAttribute(4, "FileType", ".zip");
                item.AddAttribute(5, "Required", false);
                item.AddAttribute(6, "RequiredError", "For the document file, please upload a single .zip file.");
                // Both removal and selection go to the same handler, which stores or clears the
                // document based only on the list it receives.
                item.AddAttribute(7, "OnFilesRemoveChanged", EventCallback.Factory.Create<List<IBrowserFile>>(this, OnInputFileChangedDocument));
                item.AddAttribute(8, "OnFilesChanged", EventCallback.Factory.Create<List<IBrowserFile>>(this, OnInputFileChangedDocument));
                // Replaces the fileUpload field with the rendered component so rejected files can
                // be cleared from it.
                item.AddComponentReferenceCapture(9, value => fileUpload = (Input.FileUpload)value);
                item.CloseComponent();
            }));
            grid.CloseComponent();

            // A non-empty ProofDocumentsPath means a bundle is already stored, so the download
            // button and upload time are shown instead of the "No supporting documents uploaded"
            // note.
            if (!string.IsNullOrEmpty(ProjectPriorConditionsInput.ProofDocumentsPath))
            {
                grid.OpenComponent<MudItem>(49);
                grid.AddAttribute(50, "lg", 12);
                grid.AddAttribute(51, "ChildContent", (RenderFragment)(item =>
                {
                    item.OpenComponent<LoadingButton>(0);
                    item.AddAttribute(1, "ShowIcon", true);
                    item.AddAttribute(2, "Icon", "<g><path d=\"M0,0h24v24H0V0z\" fill=\"none\"/></g><g><path d=\"M18,2h-8L4,8v12c0,1.1,0.9,2,2,2h12c1.1,0,2-0.9,2-2V4C20,2.9,19.1,2,18,2z M12,17l-4-4h3V9.02L13,9v4h3L12,17z\"/></g>");
                    item.AddAttribute(3, "ButtonType", ButtonType.Button);
                    item.AddAttribute(4, "Variant", Variant.Filled);
                    item.AddAttribute(5, "Color", Color.Primary);
                    // The parameterless handler is wrapped as an EventCallback<string>, so the
                    // argument LoadingButton supplies is ignored.
                    item.AddAttribute(6, "OnClick", EventCallback.Factory.Create<string>(this, OnDownloadDocumentationFile));
                    item.AddAttribute(7, "Text", "Download Proof Document");
                    item.AddAttribute(8, "LoadingText", "Downloading Proof Document");
                    item.CloseComponent();
                    item.OpenComponent<MudText>(9);
                    item.AddAttribute(10, "Typo", Typo.subtitle2);
                    item.AddAttribute(11, "Class", "font-italic");
                    item.AddAttribute(12, "ChildContent", (RenderFragment)(text =>
                    {
                        text.AddContent(0, "Last Updated At: ");
                        text.OpenComponent<BrowserTime.ToLocal>(1);
                        text.AddAttribute(2, "DateTime", ProjectPriorConditionsInput.ProofDocumentsUploadedAt.ToLocalDateTime());
                        text.CloseComponent();
                    }));
                    item.CloseComponent();
                }));
                grid.CloseComponent();
                // Leaves only the grid's ChildContent lambda, which skips the note below; the
                // outer BuildRenderTree still closes the MudGrid.
                return;
            }

            grid.OpenComponent<MudItem>(52);
            grid.AddAttribute(53, "lg", 12);
            grid.AddAttribute(54, "ChildContent", (RenderFragment)(item =>
            {
                item.OpenComponent<MudText>(0);
                item.AddAttribute(1, "Typo", Typo.subtitle2);
                item.AddAttribute(2, "Class", "font-italic");
                item.AddAttribute(3, "ChildContent", (RenderFragment)(text => text.AddContent(0, " No supporting documents uploaded")));
                item.CloseComponent();
            }));
            grid.CloseComponent();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Renders one checkbox per LandUse entry, the conditional error text and a MudForm around the
    /// free-text field, all inside the third grid item.
    /// </summary>
    private void RenderLandUse(RenderTreeBuilder item)
    {
        item.OpenComponent<MudText>(0);
        item.AddAttribute(1, "Typo", Typo.h6);
        item.AddAttribute(2, "ChildContent", Bold("During the whole of the baseline period the land was used for one or more of the following (choose at least one):"));
        item.CloseComponent();

        // Counts the entries to build per-item identifiers, e.g. the third entry gets
        // is_selected_2_input.
        var index = 0;
        foreach (var baselineUse in ProjectPriorConditionsInput.LandUse)
        {
            var position = index;
            // The loop repeats sequences 3 to 13 for every entry; with no key, Blazor matches the
            // checkboxes to entries by position across renders.
            item.OpenElement(3, "div");
            item.AddAttribute(4, "class", "d-flex flex-row align-center");
            item.OpenComponent<MudCheckBox<bool>>(5);
            item.AddAttribute(6, "zaldetor-id", $"is_selected_{position}_input");
            item.AddAttribute(7, "Disabled", !IsEditable);
            item.AddAttribute(8, "Color", Color.Secondary);
            // Each iteration's lambda captures its own baselineUse, so every checkbox reads and
            // writes only its own entry.
            item.AddAttribute(9, "For", (Expression<Func<bool>>)(() => baselineUse.IsSelected));
            item.AddAttribute(10, "Value", baselineUse.IsSelected);
            item.AddAttribute(11, "Label", baselineUse.Content);
            item.AddAttribute(12, "Value", baselineUse.IsSelected);
            // An EventCallback created with this as receiver re-renders this component after the
            // toggle, so the error check below is reevaluated right away.
            item.AddAttribute(13, "ValueChanged", EventCallback.Factory.Create<bool>(this, selected => baselineUse.IsSelected = selected));
            item.CloseComponent();
            item.CloseElement();
            index++;
        }

        // Needs both the parent's flag and zero ticked entries: ticking any box hides the message
        // even while LandUseError stays true.
        if (LandUseError && ProjectPriorConditionsInput.LandUse.Count(c => c.IsSelected) == 0)
        {
            item.OpenComponent<MudText>(14);
            item.AddAttribute(15, "Typo", Typo.subtitle2);
            item.AddAttribute(16, "Color", Color.Error);
            item.AddAttribute(17, "ChildContent", (RenderFragment)(text => text.AddContent(0, "Land use must have at least one option selected.")));
            item.CloseComponent();
        }

        item.OpenComponent<MudForm>(18);
        item.AddAttribute(19, "Model", SelectModel);
        // Field-level validation is delegated to the SelectModel's own validator instance.
        item.AddAttribute(20, "Validation", selectModelValidator.ValidateValue);
        item.AddAttribute(21, "ChildContent", (RenderFragment)(form =>
        {
            form.OpenComponent<MudTextField<string>>(0);
            form.AddAttribute(1, "zaldetor-id", "input_input");
            form.AddAttribute(2, "Placeholder", "Enter text");
            form.AddAttribute(3, "Clearable", IsEditable);
            form.AddAttribute(4, "Variant", Variant.Text);
            form.AddAttribute(5, "For", (Expression<Func<string>>)(() => SelectModel.Input));
            // The text field stays disabled until SelectModel.IsSelected is true; when the form is
            // not editable it is read-only and cannot be cleared.
            form.AddAttribute(6, "Disabled", !SelectModel.IsSelected);
            form.AddAttribute(7, "ReadOnly", !IsEditable);
            form.AddAttribute(8, "Lines", 5);
            form.AddAttribute(9, "Value", SelectModel.Input);
            form.AddAttribute(10, "ValueChanged", EventCallback.Factory.Create<string>(this, text => SelectModel.Input = text));
            form.CloseComponent();
        }));
        // Replaces formApplicant with the live MudForm instance once rendered.
        item.AddComponentReferenceCapture(22, value => formApplicant = (MudForm)value);
        item.CloseComponent();
    }

    /// <summary>
    /// Emits one grid item with the bold question and a radio group bound to an int answer, where 1
    /// means Yes and 0 means No. The value parameter is the current answer, read when rendering.
    /// The field expression is passed as For, and setValue writes the picked option back into the
    /// model. The group's EventCallback re-renders this component after each pick.
    /// </summary>
    private void RenderYesNoQuestion(RenderTreeBuilder builder, int sequence, string question, string zaldetorId, Expression<Func<int>> field, int value, Action<int> setValue)
    {
        builder.OpenComponent<MudItem>(sequence);
        // Uses sequence+1 and sequence+2, which is why callers leave a gap of three between bases.
        builder.AddAttribute(sequence + 1, "lg", 12);
        builder.AddAttribute(sequence + 2, "ChildContent", (RenderFragment)(item =>
        {
            item.OpenComponent<MudText>(0);
            item.AddAttribute(1, "Typo", Typo.h6);
            item.AddAttribute(2, "ChildContent", Bold(question));
            item.CloseComponent();
            item.OpenComponent<MudRadioGroup<int>>(3);
            item.AddAttribute(4, "zaldetor-id", zaldetorId);
            item.AddAttribute(5, "For", field);
            item.AddAttribute(6, "Value", value);
            item.AddAttribute(7, "ValueChanged", EventCallback.Factory.Create<int>(this, setValue));
            item.AddAttribute(8, "ChildContent", (RenderFragment)(group =>
            {
                // RenderRadio uses sequence to sequence+4, so Yes takes 0 to 4 and No starts at 5
                // to avoid sharing sequence numbers.
                RenderRadio(group, 0, 1, "Yes");
                RenderRadio(group, 5, 0, "No");
            }));
            item.CloseComponent();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Adds one radio whose Option value is what the enclosing group reports on selection; it is
    /// disabled whenever IsEditable is false.
    /// </summary>
    private void RenderRadio(RenderTreeBuilder builder, int sequence, int option, string label)
    {
        builder.OpenComponent<MudRadio<int>>(sequence);
        builder.AddAttribute(sequence + 1, "Disabled", !IsEditable);
        builder.AddAttribute(sequence + 2, "Color", Color.Secondary);
        builder.AddAttribute(sequence + 3, "Value", option);
        builder.AddAttribute(sequence + 4, "ChildContent", (RenderFragment)(radio => radio.AddContent(0, label)));
        builder.CloseComponent();
    }

    /// <summary>
    /// Wraps text in a &lt;b&gt; element; it is static because it uses no component state and is
    /// reused for every heading and question.
    /// </summary>
    private static RenderFragment Bold(string text) => builder =>
    {
        builder.OpenElement(0, "b");
        builder.AddContent(1, text);
        builder.CloseElement();
    };

    // file input docs
    void OnInputFileChangedDocument(List<IBrowserFile> files)
    {
        // An empty list clears the stored document, so removing the file in the uploader also
        // drops it from the model.
        if (files.Count() > 0)
        {
            try
            {
                // Allows one file of the listed zip MIME types; the 1 and 10 correspond to the
                // "single .zip file ... 10MB" message shown on failure.
                Validation.FileValidator.Validate(files, 1, new string[] { "application/zip", "application/octet-stream", "multipart/x-zip", "application/x-zip-compressed" }, 10);
            }
            catch
            {
                // Any exception from the validator counts as a rejection: the user gets the
                // snackbar message, the files are cleared from the uploader and ProofDocuments
                // keeps its earlier value.
                Toaster.Add("For the document file, please upload a single .zip file that does not exceed 10MB.", Severity.Normal);
                fileUpload.Clear(files);
                return;
            }

            // Only the first file is kept, since validation allows no more than one.
            ProjectPriorConditionsInput.ProofDocuments = files[0];
        }
        else
        {
            ProjectPriorConditionsInput.ProofDocuments = null;
        }
    }

    /// <summary>
    /// Forwards the click to the parent, which performs the download; LoadingButton awaits the
    /// returned task.
    /// </summary>
    public async Task OnDownloadDocumentationFile()
    {
        await OnDownloadDocumentation.InvokeAsync();
    }

    [Inject]
    private ISnackbar Toaster { get; set; } = null!;
    [Parameter]
    public string Status { get; set; } = string.Empty;
    [Parameter]
    public bool IsEditable { get; set; } = true;
    [Parameter]
    public ProjectPriorConditionsFormModel ProjectPriorConditionsInput { get; set; } = new();
    [Parameter]
    public SelectModel SelectModel { get; set; } = new();

    /// <summary>
    /// Supplies the Validation delegate for the MudForm wrapping the free-text field.
    /// </summary>
    private SelectModel.SelectModelValidator selectModelValidator = new();
    /// <summary>
    /// Placeholder that the reference capture in RenderLandUse replaces with the rendered MudForm.
    /// </summary>
    private MudForm formApplicant = new();
}
