/*
 * Shows the greenhouse-gas results for one crop record and lets the user ask for them to be
 * computed while the record is "pending". ComputeResult first fills in any missing fertiliser
 * custom ingredients and any missing waste water object. It then sends CropData to the injected
 * CFTApiCrop client. On success it stores the returned result, sets Status to "computed" and
 * raises OnCompute; on an error it shows the message in a snackbar. BuildRenderTree reads Status
 * on every render, so Status is the shared state that links the Compute button, the API call and
 * the results table that follows.
 */
using Zaldetor.Model.CFT.Crops;
using Zaldetor.Model.CFT.Misc;
using Zaldetor.Web.UI.Commons.Client.CFT.API;
using Zaldetor.Web.UI.Commons.Client.Units;
using Zaldetor.Web.UI.Commons.Client.Shared.Misc;
using Zaldetor.CosmosDB.Extensions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;
using Zaldetor.Web.UI.Commons.Client.CFT.Result;
using System.Collections.Generic;
using System.Text.Json;
using System.Linq;
using System.Globalization;
using System.Threading.Tasks;

namespace Zaldetor.Web.UI.Commons.Client.CFT.GHG.Results
{
    /// <summary>
    /// All state the component works on lives in the CropGhg parameter, and ComputeResult changes
    /// that object in place, so the parent that passed it in holds the same object with the new
    /// result and status.
    /// </summary>
    public class CropResults : ComponentBase
    {
        /// <summary>
        /// Used only on the failure path of ComputeResult, to show the API error text with error
        /// severity.
        /// </summary>
        [Inject] private ISnackbar? Toaster { get; set; }
        /// <summary>
        /// Client whose GetCropResult returns an object carrying either an Error string or a
        /// CropResult; ComputeResult decides between the two by checking Error alone.
        /// </summary>
        [Inject] private CFTApiCrop? CropApiCall { get; set; }
        /// <summary>
        /// The default instance covers the case where no value is passed, but a parent may still
        /// pass null. Callers must supply a non-null value, because both ComputeResult and
        /// BuildRenderTree read its members directly.
        /// </summary>
        [Parameter] public CropGhg? CropGhg { get; set; } = new();
        /// <summary>
        /// Raised only after a successful computation, once CropResult and Status have been
        /// updated, so a handler in the parent already sees the computed state.
        /// </summary>
        [Parameter] public EventCallback OnCompute { get; set; }

        /// <summary>
        /// Prepares the request data in place, calls the crop API once and applies the outcome.
        /// Nothing is changed on failure, except that any null sub-objects have been replaced with
        /// empty ones before the call.
        /// </summary>
        protected async Task ComputeResult()
        {
            // fertiliserList refers to the same list object as CropData.fertilisers, so the loop
            // writes straight into the stored data. The list itself must be non-null for Count to
            // be read.
            List<Fertiliser> fertiliserList = CropGhg.CropData.fertilisers;
            for (int i = 0; i < fertiliserList.Count; i++)
            {
                // Only null entries are replaced; existing custom ingredients are left as they
                // are, so running the method twice changes nothing the second time.
                if (CropGhg.CropData.fertilisers[i].custom_ingredients == null)
                {
                    CropGhg.CropData.fertilisers[i].custom_ingredients = new CustomIngredients();
                }
            }
            // Writes back the same list reference; the entries were already updated through it
            // inside the loop.
            CropGhg.CropData.fertilisers = fertiliserList;
            // Gives the request a waste water object even when none was entered, in the same way
            // as the fertiliser ingredients above.
            if (CropGhg.CropData.waste_water == null)
            {
                CropGhg.CropData.waste_water = new WasteWater();
            }
            var result = await CropApiCall.GetCropResult(CropGhg.CropData);
            // Success means the Error string is null or empty; any other text is treated as a
            // failure, whatever CropResult holds.
            if (string.IsNullOrEmpty(result.Error))
            {
                // The result is stored and Status is set before OnCompute is raised, so that the
                // parent and the next render both see "computed" with a result present.
                CropGhg.CropResult = result.CropResult;
                CropGhg.Status = "computed";
                // Reads the first total as an invariant-culture number and writes it back in
                // invariant form. For example, "12.50" becomes 12.5 and is stored as "12.5". The
                // list must have at least one element, and that element must parse, or this line
                // throws before OnCompute runs.
                double totalEmissionInTonne = double.Parse(CropGhg.CropResult.summary.emissions_total[0]!, CultureInfo.InvariantCulture);
                CropGhg.CropResult.summary.emissions_total[0] = totalEmissionInTonne.ToString(CultureInfo.InvariantCulture);
                await OnCompute.InvokeAsync();
            }
            else
            {
                // Status stays unchanged here, so the pending alert and the Compute button remain
                // on screen and the user can try again.
                Toaster.Add(result.Error, Severity.Error);
            }
        }

        /// <summary>
        /// Maps an application-rate unit label to a factor relative to "kg / ha", which maps to 1.
        /// For example, "tonne / ha" gives 1000. Matching is exact text, including the spaces
        /// around the slash, and any label not listed also gives 1.
        /// </summary>
        private double ApplicationRateUnitConverter(string unit)
        {
            return unit switch
            {
                "kg / acre" => 2.4710516301527603,
                "tonne / ha" => 1000,
                "kg / ha" => 1,
                "tonne / acre" => 2470.0506360380386,
                "lb / acre" => 1.1208513089862011,
                _ => 1
            };
        }

        /// <summary>
        /// Maps an integer area unit code to a factor. Codes 10, 11 and 56 have their own entries,
        /// and every other code falls back to 1, the same value as code 10.
        /// </summary>
        private double AreaUnitConverter(int unit)
        {
            return unit switch
            {
                10 => 1,
                11 => 0.4046860000250177,
                56 => 0.0001,
                _ => 1
            };
        }
        /// <summary>
        /// Builds the markup by hand with a RenderTreeBuilder. The integer first argument of each
        /// call is a sequence number that Blazor uses to match nodes between renders. Each number
        /// must stay fixed to its position in the code, and every Open call needs a matching Close
        /// in the same order.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            // Outer grid that holds the heading, the status-dependent blocks and the button, each
            // inside its own full-width MudItem.
            __builder.OpenComponent<MudGrid>(0);
            __builder.AddAttribute(1, "Class", "pa-6");
            __builder.AddAttribute(2, "ChildContent", (RenderFragment)(__builder2 =>
            {
                // The heading is rendered whatever the status is. For a Status that is neither
                // "pending" nor "computed", it is the only thing shown.
                __builder2.OpenComponent<MudItem>(3);
                __builder2.AddAttribute(4, "lg", 12);
                __builder2.AddAttribute(5, "ChildContent", (RenderFragment)(__builder3 =>
                {
                    __builder3.OpenComponent<MudText>(6);
                    __builder3.AddAttribute(7, "Typo", Typo.h5);
                    __builder3.AddAttribute(8, "ChildContent", (RenderFragment)(__builder4 =>
                    {
                        __builder4.AddMarkupContent(9, "<b>Results</b>");
                    }
                    ));
                    __builder3.CloseComponent();
                }
                ));
                __builder2.CloseComponent();
                // A pending record gets an error-severity alert above the Compute button, which is
                // built further down.
                if (CropGhg.Status == "pending")
                {
                    __builder2.OpenComponent<MudItem>(10);
                    __builder2.AddAttribute(11, "lg", 12);
                    __builder2.AddAttribute(12, "ChildContent", (RenderFragment)(__builder3 =>
                    {
                        __builder3.OpenComponent<MudAlert>(13);
                        __builder3.AddAttribute(14, "Class", "mud-alert-custom-text");
                        __builder3.AddAttribute(15, "Severity", Severity.Error);
                        __builder3.AddAttribute(16, "ChildContent", (RenderFragment)(__builder4 =>
                        {
                            __builder4.OpenComponent<MudText>(17);
                            __builder4.AddAttribute(18, "Class", "mb-1");
                            __builder4.AddAttribute(19, "ChildContent", (RenderFragment)(__builder5 =>
                            {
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
                // The results view reads CropResult without a null check, so a "computed" status
                // must always come with a result. ComputeResult keeps this by setting both
                // together.
                if (CropGhg.Status == "computed")
                {
                    __builder2.OpenComponent<MudItem>(21);
                    __builder2.AddAttribute(22, "lg", 12);
                    __builder2.AddAttribute(23, "ChildContent", (RenderFragment)(__builder3 =>
                    {
                        __builder3.OpenElement(24, "div");
                        __builder3.AddAttribute(25, "class", "center-content-vertical");
                        __builder3.OpenComponent<MudText>(26);
                        __builder3.AddAttribute(27, "Class", "w-20 mr-6");
                        __builder3.AddAttribute(28, "Typo", Typo.subtitle1);
                        __builder3.AddAttribute(29, "ChildContent", (RenderFragment)(__builder4 =>
                        {
                            __builder4.AddMarkupContent(30, "<b>Total Emissions, CO2-eq (t)</b>");
                        }
                        ));
                        __builder3.CloseComponent();
                        // Whitespace markup kept between the two texts, so their inline spacing
                        // matches the source layout.
                        __builder3.AddMarkupContent(31, "\r\n                ");
                        __builder3.OpenComponent<MudText>(32);
                        __builder3.AddAttribute(33, "Typo", Typo.subtitle1);
                        __builder3.AddAttribute(34, "ChildContent", (RenderFragment)(__builder4 =>
                        {
                            // Uses FirstOrDefault with a "0" fallback, so an empty emissions_total
                            // renders from "0" rather than throwing. The value is passed to
                            // WeightUnits.KgToTonne with 2 as the second argument, to match the
                            // "(t)" label.
                            __builder4.AddContent(35, WeightUnits.KgToTonne(double.Parse(CropGhg.CropResult.summary.emissions_total.FirstOrDefault() ?? "0", CultureInfo.InvariantCulture), 2));
                        }
                        ));
                        __builder3.CloseComponent();
                        __builder3.CloseElement();
                    }
                    ));
                    __builder2.CloseComponent();
                    __builder2.AddMarkupContent(36, "\r\n        ");
                    __builder2.OpenComponent<MudItem>(37);
                    __builder2.AddAttribute(38, "lg", 12);
                    __builder2.AddAttribute(39, "ChildContent", (RenderFragment)(__builder3 =>
                    {
                        // One table row is produced per entry of CropResult.total_emissions, in
                        // list order, through the RowTemplate below.
                        __builder3.OpenComponent<MudTable<TotalEmission>>(40);
                        __builder3.AddAttribute(41, "Items", CropGhg.CropResult.total_emissions);
                        __builder3.AddAttribute(42, "Elevation", 0);
                        __builder3.AddAttribute(43, "ColGroup", (RenderFragment)((__builder4) => {
                            // Seven col widths, matching the seven header cells and the seven
                            // cells of a full row; the three lists must change together.
                            __builder4.AddMarkupContent(44, "<col class=\"w-25\">\r\n                    <col class=\"w-10\">\r\n                    <col class=\"w-10\">\r\n                    <col class=\"w-10\">\r\n                    <col class=\"w-15\">\r\n                    <col class=\"w-15\">\r\n                    <col class=\"w-15\">");
                        }
                        ));
                        __builder3.AddAttribute(45, "HeaderContent", (RenderFragment)(__builder4 =>
                        {
                            __builder4.OpenComponent<MudTh>(46);
                            __builder4.AddAttribute(47, "ChildContent", (RenderFragment)(__builder5 =>
                            {
                                __builder5.AddContent(48, "Type");
                            }
                            ));
                            __builder4.CloseComponent();
                            __builder4.AddMarkupContent(49, "\r\n                    ");
                            __builder4.OpenComponent<MudTh>(50);
                            __builder4.AddAttribute(51, "ChildContent", (RenderFragment)(__builder5 =>
                            {
                                __builder5.AddMarkupContent(52, "\r\n                        CO");
                                __builder5.AddMarkupContent(53, "<sub>2</sub> (t)\r\n                    ");
                            }
                            ));
                            __builder4.CloseComponent();
                            __builder4.AddMarkupContent(54, "\r\n                    ");
                            __builder4.OpenComponent<MudTh>(55);
                            __builder4.AddAttribute(56, "ChildContent", (RenderFragment)(__builder5 =>
                            {
                                __builder5.AddMarkupContent(57, "\r\n                        N");
                                __builder5.AddMarkupContent(58, "<sub>2</sub>O (t)\r\n                    ");
                            }
                            ));
                            __builder4.CloseComponent();
                            __builder4.AddMarkupContent(59, "\r\n                    ");
                            __builder4.OpenComponent<MudTh>(60);
                            __builder4.AddAttribute(61, "ChildContent", (RenderFragment)(__builder5 =>
                            {
                                __builder5.AddMarkupContent(62, "\r\n                        CH");
                                __builder5.AddMarkupContent(63, "<sub>4</sub> (t)\r\n                    ");
                            }
                            ));
                            __builder4.CloseComponent();
                            __builder4.AddMarkupContent(64, "\r\n                    ");
                            __builder4.OpenComponent<MudTh>(65);
                            __builder4.AddAttribute(66, "ChildContent", (RenderFragment)(__builder5 =>
                            {
                                __builder5.AddMarkupContent(67, "\r\n                        Total CO");
                                __builder5.AddMarkupContent(68, "<sub>2-e</sub> (t)\r\n                    ");
                            }
                            ));
                            __builder4.CloseComponent();
                            __builder4.AddMarkupContent(69, "\r\n                    ");
                            __builder4.OpenComponent<MudTh>(70);
                            __builder4.AddAttribute(71, "ChildContent", (RenderFragment)(__builder5 =>
                            {
                                __builder5.AddMarkupContent(72, "\r\n                        Total CO");
                                __builder5.AddMarkupContent(73, "<sub>2</sub> Per Area\r\n                    ");
                            }
                            ));
                            __builder4.CloseComponent();
                            __builder4.AddMarkupContent(74, "\r\n                    ");
                            __builder4.OpenComponent<MudTh>(75);
                            __builder4.AddAttribute(76, "ChildContent", (RenderFragment)(__builder5 =>
                            {
                                __builder5.AddMarkupContent(77, "\r\n                        Total CO");
                                __builder5.AddMarkupContent(78, "<sub>2</sub> Per Product\r\n                    ");
                            }
                            ));
                            __builder4.CloseComponent();
                        }
                        ));
                        // Each entry is handled in one of three ways. Ordinary names get all seven
                        // cells. "pesticide_production" gets dashes in place of the three gas
                        // columns. "management_changes" matches neither branch and adds no cells.
                        __builder3.AddAttribute(79, "RowTemplate", (RenderFragment<TotalEmission>)((context) => (__builder4) => {
                            // This branch parses the CO2, N2O and CH4 strings with the invariant
                            // culture during rendering. A null or non-numeric value throws while
                            // the table is drawn.
                            if (context.name != "management_changes" && context.name != "pesticide_production")
                            {
                                __builder4.OpenComponent<MudTd>(80);
                                __builder4.AddAttribute(81, "DataLabel", "Type");
                                __builder4.AddAttribute(82, "ChildContent", (RenderFragment)(__builder5 =>
                                {
                                    __builder5.OpenElement(83, "b");
                                    // Underscores become spaces before UppercaseFirstChar runs;
                                    // for example, "pesticide_production" becomes "pesticide
                                    // production". A null name passes null through to AddContent.
                                    __builder5.AddContent(84, context.name?.Replace("_"," ").UppercaseFirstChar());
                                    __builder5.CloseElement();
                                }
                                ));
                                __builder4.CloseComponent();
                                __builder4.AddMarkupContent(85, "\r\n                        ");
                                __builder4.OpenComponent<MudTd>(86);
                                __builder4.AddAttribute(87, "DataLabel", "CO2");
                                __builder4.AddAttribute(88, "ChildContent", (RenderFragment)(__builder5 =>
                                {
                                    __builder5.AddContent(89, WeightUnits.KgToTonne(double.Parse(context.CO2, CultureInfo.InvariantCulture), 2));
                                }
                                ));
                                __builder4.CloseComponent();
                                __builder4.AddMarkupContent(90, "\r\n                        ");
                                __builder4.OpenComponent<MudTd>(91);
                                __builder4.AddAttribute(92, "DataLabel", "N20");
                                __builder4.AddAttribute(93, "ChildContent", (RenderFragment)(__builder5 =>
                                {
                                    __builder5.AddContent(94, WeightUnits.KgToTonne(double.Parse(context.N2O, CultureInfo.InvariantCulture), 2));
                                }
                                ));
                                __builder4.CloseComponent();
                                __builder4.AddMarkupContent(95, "\r\n                        ");
                                __builder4.OpenComponent<MudTd>(96);
                                __builder4.AddAttribute(97, "DataLabel", "CH4");
                                __builder4.AddAttribute(98, "ChildContent", (RenderFragment)(__builder5 =>
                                {
                                    __builder5.AddContent(99, WeightUnits.KgToTonne(double.Parse(context.CH4, CultureInfo.InvariantCulture), 2));
                                }
                                ));
                                __builder4.CloseComponent();
                                __builder4.AddMarkupContent(100, "\r\n                        ");
                                __builder4.OpenComponent<MudTd>(101);
                                __builder4.AddAttribute(102, "DataLabel", "Total");
                                __builder4.AddAttribute(103, "ChildContent", (RenderFragment)(__builder5 =>
                                {
                                    // The three total columns are already numbers on the entry, so
                                    // no parsing is needed here, unlike the gas columns.
                                    __builder5.AddContent(104, WeightUnits.KgToTonne(context.total_CO2e, 2));
                                }
                                ));
                                __builder4.CloseComponent();
                                __builder4.AddMarkupContent(105, "\r\n                        ");
                                __builder4.OpenComponent<MudTd>(106);
                                __builder4.AddAttribute(107, "DataLabel", "Per_Area");
                                __builder4.AddAttribute(108, "ChildContent", (RenderFragment)(__builder5 =>
                                {
                                    __builder5.AddContent(109, WeightUnits.KgToTonne(context.total_CO2e_per_area, 2));
                                }
                                ));
                                __builder4.CloseComponent();
                                __builder4.AddMarkupContent(110, "\r\n                        ");
                                __builder4.OpenComponent<MudTd>(111);
                                __builder4.AddAttribute(112, "DataLabel", "Per_Product");
                                __builder4.AddAttribute(113, "ChildContent", (RenderFragment)(__builder5 =>
                                {
                                    __builder5.AddContent(114, WeightUnits.KgToTonne(context.total_CO2e_per_product, 2));
                                }
                                ));
                                __builder4.CloseComponent();
                            }
                            else
                            {
                                // Pesticide production shows only its totals. The CO2, N2O and CH4
                                // cells are fixed dashes and its gas strings are never parsed.
                                if (context.name == "pesticide_production")
                                {
                                    __builder4.OpenComponent<MudTd>(115);
                                    __builder4.AddAttribute(116, "DataLabel", "Type");
                                    __builder4.AddAttribute(117, "ChildContent", (RenderFragment)(__builder5 =>
                                    {
                                        __builder5.OpenElement(118, "b");
                                        __builder5.AddContent(119, context.name?.Replace("_", " ").UppercaseFirstChar());
                                        __builder5.CloseElement();
                                    }
                                    ));
                                    __builder4.CloseComponent();
                                    __builder4.AddMarkupContent(120, "\r\n                        ");
                                    __builder4.OpenComponent<MudTd>(121);
                                    __builder4.AddAttribute(122, "DataLabel", "CO2");
                                    __builder4.AddAttribute(123, "ChildContent", (RenderFragment)(__builder5 =>
                                    {
                                        // A literal dash stands in for the per-gas value in this
                                        // row.
                                        __builder5.AddContent(124, "-");
                                    }
                                    ));
                                    __builder4.CloseComponent();
                                    __builder4.AddMarkupContent(125, "\r\n                        ");
                                    __builder4.OpenComponent<MudTd>(126);
                                    __builder4.AddAttribute(127, "DataLabel", "N20");
                                    __builder4.AddAttribute(128, "ChildContent", (RenderFragment)(__builder5 =>
                                    {
                                        __builder5.AddContent(129, "-");
                                    }
                                    ));
                                    __builder4.CloseComponent();
                                    __builder4.AddMarkupContent(130, "\r\n                        ");
                                    __builder4.OpenComponent<MudTd>(131);
                                    __builder4.AddAttribute(132, "DataLabel", "CH4");
                                    __builder4.AddAttribute(133, "ChildContent", (RenderFragment)(__builder5 =>
                                    {
                                        __builder5.AddContent(134, "-");
                                    }
                                    ));
                                    __builder4.CloseComponent();
                                    __builder4.AddMarkupContent(135, "\r\n                        ");
                                    __builder4.OpenComponent<MudTd>(136);
                                    __builder4.AddAttribute(137, "DataLabel", "Total");
                                    __builder4.AddAttribute(138, "ChildContent", (RenderFragment)(__builder5 =>
                                    {
                                        // The totals use the same conversion call as the ordinary
                                        // rows, so both kinds of rows stay comparable in one
                                        // column.
                                        __builder5.AddContent(139, WeightUnits.KgToTonne(context.total_CO2e, 2));
                                    }
                                    ));
                                    __builder4.CloseComponent();
                                    __builder4.AddMarkupContent(140, "\r\n                        ");
                                    __builder4.OpenComponent<MudTd>(141);
                                    __builder4.AddAttribute(142, "DataLabel", "Per_Area");
                                    __builder4.AddAttribute(143, "ChildContent", (RenderFragment)(__builder5 =>
                                    {
                                        __builder5.AddContent(144, WeightUnits.KgToTonne(context.total_CO2e_per_area, 2));
                                    }
                                    ));
                                    __builder4.CloseComponent();
                                    __builder4.AddMarkupContent(145, "\r\n                        ");
                                    __builder4.OpenComponent<MudTd>(146);
                                    __builder4.AddAttribute(147, "DataLabel", "Per_Product");
                                    __builder4.AddAttribute(148, "ChildContent", (RenderFragment)(__builder5 =>
                                    {
                                        __builder5.AddContent(149, WeightUnits.KgToTonne(context.total_CO2e_per_product, 2));
                                    }
                                    ));
                                    __builder4.CloseComponent();
                                }
                            }
                        }
                        ));
                        __builder3.CloseComponent();
                    }
                    ));
                    __builder2.CloseComponent();
                }
                // A second pending check, placed after the results block, so that the Compute
                // button renders below the alert inside the same grid.
                if (CropGhg.Status == "pending")
                {
                    __builder2.OpenComponent<MudItem>(150);
                    __builder2.AddAttribute(151, "lg", 12);
                    __builder2.AddAttribute(152, "ChildContent", (RenderFragment)(__builder3 =>
                    {
                        __builder3.OpenComponent<LoadingButton>(153);
                        __builder3.AddAttribute(154, "Class", "mt-4");
                        __builder3.AddAttribute(155, "ButtonType", ButtonType.Button);
                        __builder3.AddAttribute(156, "Variant", Variant.Filled);
                        __builder3.AddAttribute(157, "Color", Color.Primary);
                        // The callback is created with this component as receiver, so Blazor
                        // re-renders the component after the awaited ComputeResult finishes and
                        // the new Status takes effect. The string argument LoadingButton passes is
                        // ignored.
                        __builder3.AddAttribute(158, "OnClick", EventCallback.Factory.Create<string>(this, async () =>
                        {
                            await ComputeResult();
                        }
                        ));
                        // Text is shown while idle and LoadingText while the click handler is
                        // running.
                        __builder3.AddAttribute(159, "Text", "Compute");
                        __builder3.AddAttribute(160, "LoadingText", "Computing");
                        __builder3.CloseComponent();
                    }
                    ));
                    __builder2.CloseComponent();
                }
            }
            ));
            // Closes the outer MudGrid opened first, which completes the balanced Open and Close
            // sequence.
            __builder.CloseComponent();
        }
    }
}
