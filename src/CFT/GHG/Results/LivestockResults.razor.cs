/*
 * Renders the results panel from the bound OtherLivestockGhg parameter: a heading, then a warning
 * block when its Status is "pending", a total line and per-type table when it is "computed", and
 * always a file picker. Picking files runs OnUploadResult. That method needs exactly two files and
 * sorts them by content into a result file and an input-data file. CompareLivestockResults then
 * checks the input data section by section against the stored OtherLivestockData using
 * GHGResultDataSimplification. Only when that check passes does it write the result and status
 * into the shared OtherLivestockGhg object and raise OnCompute for the parent.
 */
using Zaldetor.Model.CFT.OtherLivestock;
using Zaldetor.Web.UI.Commons.Client.CFT.Result;
using Zaldetor.Web.UI.Commons.Client.Helper;
using Zaldetor.Web.UI.Commons.Client.Units;
using Zaldetor.CosmosDB.Extensions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using MediatR;
using MudBlazor;
using Newtonsoft.Json;
using System.Globalization;

namespace Zaldetor.Web.UI.Commons.Client.CFT.GHG.Results;

/// <summary>
/// Every render reads OtherLivestockGhg afresh, so changes made by OnUploadResult appear on the
/// render that follows the upload handler.
/// </summary>
public class LivestockResults : ComponentBase
{
    /// <summary>
    /// Each integer passed to the builder is a sequence number that Blazor uses to match output
    /// between renders. They must stay constant and rise in source order, so any added or moved
    /// element needs numbers that keep that order.
    /// </summary>
    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        __builder.OpenComponent<global::MudBlazor.MudGrid>(0);
        __builder.AddAttribute(1, "Class", "pa-6");
        __builder.AddAttribute(2, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
            __builder2.OpenComponent<global::MudBlazor.MudItem>(3);
            __builder2.AddAttribute(4, "lg", 12);
            __builder2.AddAttribute(5, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                __builder3.OpenComponent<global::MudBlazor.MudText>(6);
                __builder3.AddAttribute(7, "Typo", global::MudBlazor.Typo.h5);
                __builder3.AddAttribute(8, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                    __builder4.AddMarkupContent(9, "<b>Results</b>");
                }
                ));
                __builder3.CloseComponent();
            }
            ));
            __builder2.CloseComponent();
            // The comparison is exact and case-sensitive. Any other Status, including null on the
            // default object, shows neither block, leaving only the heading and the upload button.
            if (OtherLivestockGhg.Status == "pending")
            {
                __builder2.OpenComponent<global::MudBlazor.MudItem>(10);
                __builder2.AddAttribute(11, "lg", 12);
                __builder2.AddAttribute(12, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                    __builder3.OpenComponent<global::MudBlazor.MudAlert>(13);
                    __builder3.AddAttribute(14, "Class", "mud-alert-custom-text");
                    __builder3.AddAttribute(15, "Severity", global::MudBlazor.Severity.Warning);
                    __builder3.AddAttribute(16, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                        __builder4.OpenComponent<global::MudBlazor.MudText>(17);
                        __builder4.AddAttribute(18, "Class", "mb-1");
                        __builder4.AddAttribute(19, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                            __builder5.AddContent(20, "The Project Owner has updated this GHG. Please approve it to recompute. You may need to enter the data into CFT tool manually and upload the results JSON.");
                        }
                        ));
                        __builder4.CloseComponent();
                    }
                    ));
                    __builder3.CloseComponent();
                }
                ));
                __builder2.CloseComponent();
            }
            // OnUploadResult sets this status together with OtherLivestockResult, so the block
            // reads the result fields directly.
            if (OtherLivestockGhg.Status == "computed")
            {
                __builder2.OpenComponent<global::MudBlazor.MudItem>(21);
                __builder2.AddAttribute(22, "lg", 12);
                __builder2.AddAttribute(23, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                    __builder3.OpenElement(24, "div");
                    __builder3.AddAttribute(25, "class", "center-content-vertical");
                    __builder3.OpenComponent<global::MudBlazor.MudText>(26);
                    __builder3.AddAttribute(27, "Class", "w-20 mr-6");
                    __builder3.AddAttribute(28, "Typo", global::MudBlazor.Typo.h6);
                    __builder3.AddAttribute(29, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                        __builder4.AddMarkupContent(30, "<b>Total Emissions, CO2-eq (t)</b>");
                    }
                    ));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(31, "\r\n                ");
                    __builder3.OpenComponent<global::MudBlazor.MudText>(32);
                    __builder3.AddAttribute(33, "Typo", global::MudBlazor.Typo.h6);
                    __builder3.AddAttribute(34, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                        // An empty emissions_total list makes FirstOrDefault return null, and the
                        // "0" fallback then shows the conversion of zero. The string is parsed
                        // with the invariant number format and passed with 2 to
                        // WeightUnits.KgToTonne.
                        __builder4.AddContent(35, WeightUnits.KgToTonne(double.Parse(OtherLivestockGhg.OtherLivestockResult.summary.emissions_total.FirstOrDefault() ?? "0", CultureInfo.InvariantCulture), 2));
                    }
                    ));
                    __builder3.CloseComponent();
                    __builder3.CloseElement();
                }
                ));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(36, "\r\n        ");
                __builder2.OpenComponent<global::MudBlazor.MudItem>(37);
                __builder2.AddAttribute(38, "lg", 12);
                __builder2.AddAttribute(39, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                    // One row is drawn per entry of total_emissions, using the RowTemplate below.
                    __builder3.OpenComponent<global::MudBlazor.MudTable<OtherLivestockTotalEmission>>(40);
                    __builder3.AddAttribute(41, "Items", OtherLivestockGhg.OtherLivestockResult.total_emissions);
                    __builder3.AddAttribute(42, "Elevation", 0);
                    __builder3.AddAttribute(43, "ColGroup", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                        // The five column widths add up to 100 (30 + 15 + 15 + 15 + 25) and must
                        // stay in step with the five header cells and five row cells.
                        __builder4.AddMarkupContent(44, "<col class=\"w-30\">\r\n                    <col class=\"w-15\">\r\n                    <col class=\"w-15\">\r\n                    <col class=\"w-15\">\r\n                    <col class=\"w-25\">");
                    }
                    ));
                    __builder3.AddAttribute(45, "HeaderContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                        __builder4.OpenComponent<global::MudBlazor.MudTh>(46);
                        __builder4.AddAttribute(47, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                            __builder5.AddContent(48, "Type");
                        }
                        ));
                        __builder4.CloseComponent();
                        __builder4.AddMarkupContent(49, "\r\n                    ");
                        __builder4.OpenComponent<global::MudBlazor.MudTh>(50);
                        __builder4.AddAttribute(51, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                            // The label is split so the subscript is emitted as markup while the
                            // surrounding text stays plain.
                            __builder5.AddMarkupContent(52, "\r\n                        CO");
                            __builder5.AddMarkupContent(53, "<sub>2</sub> (t)\r\n                    ");
                        }
                        ));
                        __builder4.CloseComponent();
                        __builder4.AddMarkupContent(54, "\r\n                    ");
                        __builder4.OpenComponent<global::MudBlazor.MudTh>(55);
                        __builder4.AddAttribute(56, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                            __builder5.AddMarkupContent(57, "\r\n                        N");
                            __builder5.AddMarkupContent(58, "<sub>2</sub>O (t)\r\n                    ");
                        }
                        ));
                        __builder4.CloseComponent();
                        __builder4.AddMarkupContent(59, "\r\n                    ");
                        __builder4.OpenComponent<global::MudBlazor.MudTh>(60);
                        __builder4.AddAttribute(61, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                            __builder5.AddMarkupContent(62, "\r\n                        CH");
                            __builder5.AddMarkupContent(63, "<sub>4</sub> (t)\r\n                    ");
                        }
                        ));
                        __builder4.CloseComponent();
                        __builder4.AddMarkupContent(64, "\r\n                    ");
                        __builder4.OpenComponent<global::MudBlazor.MudTh>(65);
                        __builder4.AddAttribute(66, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                            __builder5.AddMarkupContent(67, "\r\n                        Total CO");
                            __builder5.AddMarkupContent(68, "<sub>2-e</sub> (t)\r\n                    ");
                        }
                        ));
                        __builder4.CloseComponent();
                    }
                    ));
                    // The context is the current OtherLivestockTotalEmission row; its numeric
                    // fields are strings and are parsed on every render.
                    __builder3.AddAttribute(69, "RowTemplate", (global::Microsoft.AspNetCore.Components.RenderFragment<OtherLivestockTotalEmission>)((context) => (__builder4) => {
                        __builder4.OpenComponent<global::MudBlazor.MudTd>(70);
                        __builder4.AddAttribute(71, "DataLabel", "Type");
                        __builder4.AddAttribute(72, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                            __builder5.OpenElement(73, "b");
                            // Underscores become spaces before UppercaseFirstChar is applied, so
                            // "enteric_fermentation" first becomes "enteric fermentation".
                            __builder5.AddContent(74, context.name.Replace("_", " ").UppercaseFirstChar());
                            __builder5.CloseElement();
                        }
                        ));
                        __builder4.CloseComponent();
                        __builder4.AddMarkupContent(75, "\r\n                        ");
                        __builder4.OpenComponent<global::MudBlazor.MudTd>(76);
                        __builder4.AddAttribute(77, "DataLabel", "CO2");
                        __builder4.AddAttribute(78, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                            // Each gas column goes through the same parse and KgToTonne call with
                            // 2 as the total above, so the table and the total line share one unit
                            // and one precision.
                            __builder5.AddContent(79, WeightUnits.KgToTonne(double.Parse(context.CO2, CultureInfo.InvariantCulture), 2));
                        }
                        ));
                        __builder4.CloseComponent();
                        __builder4.AddMarkupContent(80, "\r\n                        ");
                        __builder4.OpenComponent<global::MudBlazor.MudTd>(81);
                        __builder4.AddAttribute(82, "DataLabel", "N20");
                        __builder4.AddAttribute(83, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                            __builder5.AddContent(84, WeightUnits.KgToTonne(double.Parse(context.N2O, CultureInfo.InvariantCulture), 2));
                        }
                        ));
                        __builder4.CloseComponent();
                        __builder4.AddMarkupContent(85, "\r\n                        ");
                        __builder4.OpenComponent<global::MudBlazor.MudTd>(86);
                        __builder4.AddAttribute(87, "DataLabel", "CH4");
                        __builder4.AddAttribute(88, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                            __builder5.AddContent(89, WeightUnits.KgToTonne(double.Parse(context.CH4, CultureInfo.InvariantCulture), 2));
                        }
                        ));
                        __builder4.CloseComponent();
                        __builder4.AddMarkupContent(90, "\r\n                        ");
                        __builder4.OpenComponent<global::MudBlazor.MudTd>(91);
                        __builder4.AddAttribute(92, "DataLabel", "Total");
                        __builder4.AddAttribute(93, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                            __builder5.AddContent(94, WeightUnits.KgToTonne(double.Parse(context.total_CO2e, CultureInfo.InvariantCulture), 2));
                        }
                        ));
                        __builder4.CloseComponent();
                    }
                    ));
                    __builder3.CloseComponent();
                }
                ));
                __builder2.CloseComponent();
            }
            // This block sits outside both status checks, so an upload is offered whatever the
            // current status.
            __builder2.OpenComponent<global::MudBlazor.MudItem>(95);
            __builder2.AddAttribute(96, "lg", 12);
            __builder2.AddAttribute(97, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                // The input is hidden and opened through the label-style button below. Its
                // multiple attribute lets the user choose both required files in one pick.
                __builder3.OpenComponent<global::Microsoft.AspNetCore.Components.Forms.InputFile>(98);
                __builder3.AddAttribute(99, "id", "otherLivestockFileInput");
                // The callback is created with this component as receiver, so Blazor re-renders
                // the component after the awaited upload finishes.
                __builder3.AddAttribute(100, "OnChange", global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::Microsoft.AspNetCore.Components.Forms.InputFileChangeEventArgs>(this, async (global::Microsoft.AspNetCore.Components.Forms.InputFileChangeEventArgs e) => {
    await OnUploadResult(e);
}
));
                __builder3.AddAttribute(101, "multiple", true);
                __builder3.AddAttribute(102, "hidden", true);
                __builder3.CloseComponent();
                __builder3.AddMarkupContent(103, "\r\n            ");
                __builder3.OpenComponent<global::MudBlazor.MudButton>(104);
                __builder3.AddAttribute(105, "HtmlTag", "label");
                __builder3.AddAttribute(106, "Variant", global::MudBlazor.Variant.Text);
                __builder3.AddAttribute(107, "Color", global::MudBlazor.Color.Primary);
                // This for value must equal the InputFile id above, or clicking the button will
                // not open the file picker.
                __builder3.AddAttribute(108, "for", "otherLivestockFileInput");
                __builder3.AddAttribute(109, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                    __builder4.AddMarkupContent(110, "\r\n                UPLOAD RESULTS JSON\r\n            ");
                }
                ));
                __builder3.CloseComponent();
            }
            ));
            __builder2.CloseComponent();
        }
        ));
        __builder.CloseComponent();
    }

    /// <summary>
    /// Raised only after a successful upload, once OtherLivestockGhg has been updated in place.
    /// Because the parent passed that same object reference, it sees the new result and status
    /// without receiving any argument.
    /// </summary>
    [Parameter] public EventCallback OnCompute { get; set; }

    /// <summary>
    /// Validates and imports the two-file upload. Each file is read into memory and classified by
    /// its text, then deserialised as a JSON array whose first element is used. The result is
    /// committed only if the data file matched the stored data. File order does not matter, because
    /// classification depends on content, not position.
    /// </summary>
    protected async Task OnUploadResult(InputFileChangeEventArgs e)
    {
        // This stays false unless a data file is read and matches; a missing or mismatching data
        // file leaves it false.
        bool isOtherLivestockData = false;
        bool hasResultFile = false;
        // A fresh result that is replaced when the file containing "total_emissions" is read.
        OtherLivestockResult resultOtherLivestockFile = new OtherLivestockResult();
        // Any count other than two shows this error and leaves OtherLivestockGhg unchanged.
        if (e.GetMultipleFiles().Count() != 2)
        {
            Toaster.Add("Please upload 2 files, data and result json.", Severity.Error);
        }
        else
        {
            foreach (var file in e.GetMultipleFiles())
            {
                // The 512000-byte cap (500 KiB) makes the stream fail when a larger file is read.
                Stream? stream = null;
                using (var ms = new MemoryStream())
                {
                    try
                    {
                        stream = file.OpenReadStream(512000L);
                        // The browser file stream supports only asynchronous reads, so the file is
                        // copied with CopyToAsync before its bytes are taken.
                        await stream.CopyToAsync(ms);
                    }
                    catch
                    {
                        stream?.Close();
                        Toaster.Add("The uploaded file could not be read.", Severity.Error);
                        return;
                    }
                    stream.Close();
                    byte[] content = ms.ToArray();
                    ms.Close();
                    string file_text = System.Text.Encoding.UTF8.GetString(content);
                    // Only line feeds are removed. Any carriage returns stay in the text, and the
                    // JSON parser treats them as whitespace.
                    file_text = file_text.Replace("\n", string.Empty);

                    try
                    {
                        // The substring test is the only thing that tells the two files apart. Any
                        // file whose text contains "total_emissions" anywhere is treated as the
                        // result, and every other file is treated as input data.
                        if (file_text.Contains("total_emissions"))
                        {
                            // The fallback covers a JSON null body. That case, or an empty array,
                            // makes [0] throw, which the catch turns into the mismatch message.
                            var upload_data_result = JsonConvert.DeserializeObject<List<OtherLivestockResult>>(file_text) ?? new List<OtherLivestockResult>();
                            resultOtherLivestockFile = upload_data_result[0];
                            hasResultFile = true;
                        }
                        else
                        {
                            var upload_data = JsonConvert.DeserializeObject<List<OtherLivestockData>>(file_text) ?? new List<OtherLivestockData>();
                            var singleOtherLivestockData = upload_data[0];
                            // The uploaded data is passed first and the stored data second,
                            // matching the parameter order of CompareLivestockResults.
                            isOtherLivestockData = CompareLivestockResults(singleOtherLivestockData, OtherLivestockGhg.OtherLivestockData);
                        }
                    }
                    catch
                    {
                        // Any failure while parsing, indexing or comparing this file lands here.
                        // The loop then carries on with the next file.
                        Toaster.Add("Sorry, but the results you try to import are based on a field that does not correspond to the field in our system.", Severity.Error);
                    }
                }

            }
            // The result is written before the status, and both before OnCompute, so the parent
            // and the next render see a complete "computed" state.
            if (isOtherLivestockData && hasResultFile)
            {
                OtherLivestockGhg.OtherLivestockResult = resultOtherLivestockFile;
                OtherLivestockGhg.Status = "computed";
                await OnCompute.InvokeAsync();
            }
            else
            {
                Toaster.Add("Sorry, but the results you try to import are based on a field that does not correspond to the field in our system.", Severity.Error);
            }
        }
    }

    /// <summary>
    /// The snackbar service is injected before the component runs its handlers; null! only silences
    /// the nullable warning until then.
    /// </summary>
    [Inject] ISnackbar Toaster { get; set; } = null!;

    /// <summary>
    /// The default instance lets the component render before the parent binds a value. With it,
    /// Status is null, so only the heading and upload button appear.
    /// </summary>
    [Parameter] public OtherLivestockGhg OtherLivestockGhg { get; set; } = new OtherLivestockGhg();

    /// <summary>
    /// Compares the sections in a fixed order: general, herd sections, grazing, feed components,
    /// manure, direct energy, transport, then waste water. It returns false at the first section
    /// GHGResultDataSimplification reports as different, and true only when all eight agree.
    /// </summary>
    private bool CompareLivestockResults(OtherLivestockData externaldata, OtherLivestockData internaldata)
    {

        if (!GHGResultDataSimplification.CompareLivestockGeneral(externaldata.general, internaldata.general)) return false;
        // Both sides drop herd sections with animals of zero or less before comparing. For
        // example, three uploaded sections, one of them with animals 0, are compared as two
        // against the stored sections that have animals.
        if (!GHGResultDataSimplification.CompareHerdSections(externaldata.herd_sections.Where(h => h.animals > 0).ToList(), internaldata.herd_sections.Where(h => h.animals > 0).ToList())) return false;
        // Grazing entries with type zero or less are dropped on both sides in the same way. The
        // remaining sections below are passed whole, without filtering.
        if (!GHGResultDataSimplification.CompareGrazings(externaldata.grazing.Where(h => h.type > 0).ToList(), internaldata.grazing.Where(h => h.type > 0).ToList())) return false;
        if (!GHGResultDataSimplification.CompareFeedComponents(externaldata.feed_components, internaldata.feed_components)) return false;
        if (!GHGResultDataSimplification.CompareManures(externaldata.manure, internaldata.manure)) return false;
        if (!GHGResultDataSimplification.CompareDirectEnergys(externaldata.direct_energy, internaldata.direct_energy)) return false;
        if (!GHGResultDataSimplification.CompareTransports(externaldata.transport, internaldata.transport)) return false;
        if (!GHGResultDataSimplification.CompareWasteWater(externaldata.waste_water, internaldata.waste_water)) return false;
        return true;
    }
}
