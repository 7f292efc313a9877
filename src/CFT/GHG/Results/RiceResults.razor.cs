/*
 * Renders a rice GHG results panel as a Blazor component whose render tree is built by hand, and
 * runs the computation that fills it. BuildRenderTree always emits a heading, then picks content
 * from RiceGhg.Status: "pending" shows an alert and a Compute button, while "computed" shows the
 * total emissions figure and a per-type emissions table. Stored figures are kilogram values, some
 * held as strings and parsed with the invariant culture, and they are passed through
 * WeightUnits.KgToTonne with two decimals. The Compute button calls ComputeResult, which fills
 * gaps in RiceGhg.RiceData, sends it through the injected rice API client, then either stores the
 * result and raises OnCompute or shows the error in the snackbar.
 */
using System.Globalization;
using Zaldetor.CosmosDB.Extensions;
using Zaldetor.Model.CFT.Misc;
using Zaldetor.Model.CFT.Rices;
using Zaldetor.Web.UI.Commons.Client.CFT.API;
using Zaldetor.Web.UI.Commons.Client.CFT.Result;
using Zaldetor.Web.UI.Commons.Client.Shared.Misc;
using Zaldetor.Web.UI.Commons.Client.Units;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;

namespace Zaldetor.Web.UI.Commons.Client.CFT.GHG.Results;

public class RiceResults : ComponentBase
{
    /// <summary>
    /// Defaults to a new instance so the Status checks in BuildRenderTree have an object to read
    /// before the parent supplies one.
    /// </summary>
    [Parameter]
    public RiceGhg RiceGhg { get; set; } = new RiceGhg();
    
    [Inject]
    private CFTApiRice RiceApiCall { get; set; }

    [Inject]
    private ISnackbar Toaster { get; set; }
    
    /// <summary>
    /// Raised only after a successful compute, once RiceResult and Status already hold the new
    /// values, so the parent sees the updated state.
    /// </summary>
    [Parameter]
    public EventCallback OnCompute { get; set; }

    /// <summary>
    /// Sequence numbers are fixed constants for each call site so Blazor's diffing can match frames
    /// between renders. A Status other than "pending" or "computed" renders only the heading.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudGrid>(0);
        builder.AddAttribute(1, "Class", "pa-6");
        builder.AddAttribute(2, "ChildContent", (RenderFragment)(grid =>
        {
            grid.OpenComponent<MudItem>(3);
            grid.AddAttribute(4, "lg", 12);
            grid.AddAttribute(5, "ChildContent", (RenderFragment)(item =>
            {
                item.OpenComponent<MudText>(6);
                item.AddAttribute(7, "Typo", Typo.h5);
                item.AddAttribute(8, "ChildContent", (RenderFragment)(text => text.AddMarkupContent(9, "<b>Results</b>")));
                item.CloseComponent();
            }));
            grid.CloseComponent();

            // Status is compared as an exact, case-sensitive string. The pending alert is placed
            // here above the results, and its button is placed in the separate pending block at
            // the end.
            if (RiceGhg.Status == "pending")
            {
                grid.OpenComponent<MudItem>(10);
                grid.AddAttribute(11, "lg", 12);
                grid.AddAttribute(12, "ChildContent", (RenderFragment)(item =>
                {
                    item.OpenComponent<MudAlert>(13);
                    item.AddAttribute(14, "Class", "mud-alert-custom-text");
                    item.AddAttribute(15, "Severity", Severity.Error);
                    item.AddAttribute(16, "ChildContent", (RenderFragment)(alert =>
                    {
                        alert.OpenComponent<MudText>(17);
                        alert.AddAttribute(18, "Class", "mb-1");
                        alert.AddAttribute(19, "ChildContent", (RenderFragment)(text => text.AddContent(20,
                            "The Project Owner has updated this GHG. Please approve it to recompute. You may need to enter the data into CFT tool manually and upload the results JSON.")));
                        alert.CloseComponent();
                    }));
                    item.CloseComponent();
                }));
                grid.CloseComponent();
            }

            if (RiceGhg.Status == "computed")
            {
                grid.OpenComponent<MudItem>(21);
                grid.AddAttribute(22, "lg", 12);
                grid.AddAttribute(23, "ChildContent", (RenderFragment)(item =>
                {
                    item.OpenElement(24, "div");
                    item.AddAttribute(25, "class", "center-content-vertical");
                    item.OpenComponent<MudText>(26);
                    item.AddAttribute(27, "Class", "w-20 mr-6");
                    item.AddAttribute(28, "Typo", Typo.subtitle1);
                    item.AddAttribute(29, "ChildContent", (RenderFragment)(text => text.AddMarkupContent(30, "<b>Total Emissions, CO2-eq (t)</b>")));
                    item.CloseComponent();
                    item.OpenComponent<MudText>(32);
                    item.AddAttribute(33, "Typo", Typo.subtitle1);
                    item.AddAttribute(34, "ChildContent", (RenderFragment)(text => text.AddContent(35,
                        WeightUnits.KgToTonne(double.Parse(RiceGhg.RiceResult.summary.emissions_total.FirstOrDefault() ?? "0", CultureInfo.InvariantCulture), 2))));
                    item.CloseComponent();
                    item.CloseElement();
                }));
                grid.CloseComponent();

                grid.OpenComponent<MudItem>(37);
                grid.AddAttribute(38, "lg", 12);
                grid.AddAttribute(39, "ChildContent", (RenderFragment)(item =>
                {
                    item.OpenComponent<MudTable<TotalEmission>>(40);
                    item.AddAttribute(41, "Items", RiceGhg.RiceResult.total_emissions);
                    item.AddAttribute(42, "Elevation", 0);
                    // Seven columns, matching the seven header cells below.
                    item.AddAttribute(43, "ColGroup", (RenderFragment)(columns => columns.AddMarkupContent(44,
                        "<col class=\"w-25\"><col class=\"w-10\"><col class=\"w-10\"><col class=\"w-10\"><col class=\"w-15\"><col class=\"w-15\"><col class=\"w-15\">")));
                    item.AddAttribute(45, "HeaderContent", (RenderFragment)(header =>
                    {
                        // Header cells start five sequence numbers apart because AddHeaderCell
                        // uses sequence, sequence+1 and sequence+2.
                        AddHeaderCell(header, 46, "Type");
                        AddHeaderCell(header, 50, "CO<sub>2</sub> (t)");
                        AddHeaderCell(header, 55, "N<sub>2</sub>O (t)");
                        AddHeaderCell(header, 60, "CH<sub>4</sub> (t)");
                        AddHeaderCell(header, 65, "Total CO<sub>2-e</sub> (t)");
                        AddHeaderCell(header, 70, "Total CO<sub>2</sub> Per Area");
                        AddHeaderCell(header, 75, "Total CO<sub>2</sub>  Per Product");
                    }));
                    // Each TotalEmission item in total_emissions is rendered through
                    // RenderEmissionRow.
                    item.AddAttribute(79, "RowTemplate", (RenderFragment<TotalEmission>)RenderEmissionRow);
                    item.CloseComponent();
                }));
                grid.CloseComponent();
            }

            if (RiceGhg.Status == "pending")
            {
                grid.OpenComponent<MudItem>(115);
                grid.AddAttribute(116, "lg", 12);
                grid.AddAttribute(117, "ChildContent", (RenderFragment)(item =>
                {
                    item.OpenComponent<LoadingButton>(118);
                    item.AddAttribute(119, "Class", "mt-4");
                    item.AddAttribute(120, "ButtonType", ButtonType.Button);
                    item.AddAttribute(121, "Variant", Variant.Filled);
                    item.AddAttribute(122, "Color", Color.Primary);
                    // Passing this as the receiver makes Blazor re-render this component after
                    // ComputeResult completes, which shows the new Status.
                    item.AddAttribute(123, "OnClick", EventCallback.Factory.Create<string>(this, ComputeResult));
                    item.AddAttribute(124, "Text", "Compute");
                    item.AddAttribute(125, "LoadingText", "Computing");
                    item.CloseComponent();
                }));
                grid.CloseComponent();
            }
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Uses three consecutive sequence numbers starting at sequence, and callers leave room for
    /// them.
    /// </summary>
    private static void AddHeaderCell(RenderTreeBuilder builder, int sequence, string markup)
    {
        builder.OpenComponent<MudTh>(sequence);
        builder.AddAttribute(sequence + 1, "ChildContent", (RenderFragment)(cell => cell.AddMarkupContent(sequence + 2, markup)));
        builder.CloseComponent();
    }

    /// <summary>
    /// Uses sequence through sequence+3, and callers start five apart so no two cells overlap. The
    /// value is given in kilograms and converted here.
    /// </summary>
    private static void AddValueCell(RenderTreeBuilder builder, int sequence, string label, double kilograms)
    {
        builder.OpenComponent<MudTd>(sequence);
        builder.AddAttribute(sequence + 1, "DataLabel", label);
        builder.AddAttribute(sequence + 2, "ChildContent", (RenderFragment)(cell => cell.AddContent(sequence + 3, WeightUnits.KgToTonne(kilograms, 2))));
        builder.CloseComponent();
    }

    /// <summary>
    /// Rows named "management_changes" produce an empty fragment, so they add no cells to the
    /// table.
    /// </summary>
    private static RenderFragment RenderEmissionRow(TotalEmission context) => row =>
    {
        if (context.name == "management_changes")
        {
            return;
        }

        row.OpenComponent<MudTd>(80);
        row.AddAttribute(81, "DataLabel", "Type");
        row.AddAttribute(82, "ChildContent", (RenderFragment)(cell =>
        {
            cell.OpenElement(83, "b");
            // Underscores become spaces before UppercaseFirstChar is applied, so
            // "rice_cultivation" is passed as "rice cultivation". A null name renders empty bold
            // text.
            cell.AddContent(84, context.name == null ? null : StringExtensions.UppercaseFirstChar(context.name.Replace("_", " ")));
            cell.CloseElement();
        }));
        row.CloseComponent();

        // CO2, N2O and CH4 arrive as strings and must hold numbers in invariant format. The three
        // totals are already doubles and are passed straight through.
        AddValueCell(row, 86, "CO2", double.Parse(context.CO2, CultureInfo.InvariantCulture));
        AddValueCell(row, 91, "N20", double.Parse(context.N2O, CultureInfo.InvariantCulture));
        AddValueCell(row, 96, "CH4", double.Parse(context.CH4, CultureInfo.InvariantCulture));
        AddValueCell(row, 101, "Total", context.total_CO2e);
        AddValueCell(row, 106, "Per Area", context.total_CO2e_per_area);
        AddValueCell(row, 111, "Per Product", context.total_CO2e_per_product);
    };
    
    /// <summary>
    /// Mutates RiceGhg.RiceData in place before sending it, so the filled-in defaults stay on the
    /// shared object after the call.
    /// </summary>
    protected async Task ComputeResult()
    {
        // The CFT is buggy and result in error in calculation when custom_ingredients and waste_water is not set.
        // Therefore, we set these to placeholders with default values before the request.
        List<Fertiliser> updatedFertilisers = RiceGhg.RiceData.fertilisers;
        
        // Expects fertilisers to be non-null. Entries that already have custom_ingredients are
        // left as they are, and only null ones get a new default instance.
        for (int i = 0; i < updatedFertilisers.Count; i++)
        {
            if (updatedFertilisers[i].custom_ingredients == null)
            {
                updatedFertilisers[i].custom_ingredients = new Zaldetor.Model.CFT.Misc.CustomIngredients();
            }
        }

        RiceGhg.RiceData.fertilisers = updatedFertilisers;

        // Waste water is replaced only when absent, so any supplied value is sent unchanged.
        if (RiceGhg.RiceData.waste_water == null)
        {
            RiceGhg.RiceData.waste_water = new Zaldetor.Model.CFT.Misc.WasteWater();
        }
        
        RiceResultModel result = await RiceApiCall.GetRiceResult(RiceGhg.RiceData);
        
        // A null or empty Error is treated as success.
        if (string.IsNullOrEmpty(result.Error))
        {
            RiceGhg.RiceResult = result.RiceResult;
            // Switching Status to "computed" makes the next render drop the alert and button and
            // show the totals and table.
            RiceGhg.Status = "computed";
            
            await OnCompute.InvokeAsync();
        }
        else
        {
            // On failure Status stays "pending" and RiceResult is untouched, so the Compute button
            // remains for another attempt.
            Toaster.Add(result.Error, Severity.Error);
        }
    }
}
