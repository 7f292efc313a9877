/*
 * Renders one card for a single machinery entry and writes each field edit straight into the bound
 * MachineryFormModel, building the render tree by hand instead of through Razor markup.
 * BuildRenderTree lays out a MudCard. Its header shows the entry number and, when editable, a
 * Remove button. Its body is a grid of fields produced by the Build*Field methods through the
 * AddItem, AddLabel, AddSelect and AddNumericField helpers. The chosen category decides which
 * machine list MachineUse offers, and the chosen machine decides whether the bales field appears.
 * OnParametersSet rebuilds that machine list from any stored category whenever parameters arrive.
 */
using System.Linq.Expressions;
using Zaldetor.Web.UI.Commons.Client.CFT.Models.Misc;
using Zaldetor.Web.UI.Commons.Client.Forms.Projects.PIN.Model;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;
using static Zaldetor.Web.UI.Commons.Client.CFT.Misc.MachinerySelect;

namespace Zaldetor.Web.UI.Commons.Client.CFT.GHG.Shared;
/// <summary>
/// The component keeps no copy of the entry: the setter lambdas below assign into the Machinery
/// instance the parent passed in, and field edits raise no change callback of their own.
/// </summary>
public class MachineryView : CommonDialogComponent
{
    /// <summary>
    /// SVG path markup passed as the Remove button's StartIcon.
    /// </summary>
    private const string CloseIcon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M19 6.41L17.59 5 12 10.59 6.41 5 5 6.41 10.59 12 5 17.59 6.41 19 12 13.41 17.59 19 19 17.59 13.41 12z\"/>";

    /// <summary>
    /// SVG path markup passed as the Icon of the MudIcon inside the help link beside the operations
    /// label.
    /// </summary>
    private const string InfoIcon = "<path d=\"M0 0h24v24H0V0z\" fill=\"none\"/><path d=\"M11 7h2v2h-2zm0 4h2v6h-2zm1-9C6.48 2 2 6.48 2 12s4.48 10 10 10 10-4.48 10-10S17.52 2 12 2zm0 18c-4.41 0-8-3.59-8-8s3.59-8 8-8 8 3.59 8 8-3.59 8-8 8z\"/>";

    [Parameter]
    public required Action<MachineryFormModel> OnRemoveAction { get; set; }

    [Parameter]
    public MachineryFormModel Machinery { get; set; } = new();

    [Parameter]
    public int Index { get; set; }

    [Parameter]
    public bool IsEditable { get; set; } = true;

    /// <summary>
    /// Ordinal, case-sensitive substring test on the stored machine text, which is the option's
    /// Content; a null machine gives false, "Round baler" gives true, and "Baler" gives false.
    /// </summary>
    private bool ShowNumberOfBales
    {
        get { return Machinery.machinery != null && Machinery.machinery.Contains("baler"); }
    }

    /// <summary>
    /// Starts empty, so the machine select offers no items until a category is known; afterwards it
    /// points at one of the MachineUse_1 to MachineUse_13 lists from MachinerySelect.
    /// </summary>
    private List<SelectModel> MachineUse = new List<SelectModel>();

    public void OnRemovedMachinery()
    {
        OnRemoveAction(Machinery);
    }

    /// <summary>
    /// Lets a model that arrives with a saved category show the matching machine list on its first
    /// render; a null or empty category leaves MachineUse as it was.
    /// </summary>
    protected override void OnParametersSet()
    {
        if (!string.IsNullOrEmpty(Machinery.category))
        {
            OnMachineCategoryValueChanged(Machinery.category);
        }
    }

    private void OnMachineCategoryValueChanged(string selected)
    {
        // The category value is the option's Code string; Convert.ToInt32 throws a FormatException
        // if it is not numeric.
        var machine_category_value = Convert.ToInt32(selected);
        // Needed when the select calls this method; when called from OnParametersSet, it writes
        // back the same value.
        Machinery.category = selected;
        // Codes 1 to 13 pick the list with the same number, so "12" gives MachineUse_12; any other
        // integer, such as 0 or 14, falls back to MachineUse_1.
        switch (machine_category_value) {
            case 1:
                MachineUse = MachineUse_1;
                break;
            case 2:
                MachineUse = MachineUse_2;
                break;
            case 3:
                MachineUse = MachineUse_3;
                break;
            case 4:
                MachineUse = MachineUse_4;
                break;
            case 5:
                MachineUse = MachineUse_5;
                break;
            case 6:
                MachineUse = MachineUse_6;
                break;
            case 7:
                MachineUse = MachineUse_7;
                break;
            case 8:
                MachineUse = MachineUse_8;
                break;
            case 9:
                MachineUse = MachineUse_9;
                break;
            case 10:
                MachineUse = MachineUse_10;
                break;
            case 11:
                MachineUse = MachineUse_11;
                break;
            case 12:
                MachineUse = MachineUse_12;
                break;
            case 13:
                MachineUse = MachineUse_13;
                break;
            default:
                MachineUse = MachineUse_1;
                break;
        }
    }

    private void OnMachineValueChanged(string selected)
    {
        Machinery.machinery = selected;
        // Re-renders so that BuildContent re-evaluates ShowNumberOfBales and adds or drops the
        // bales field for the new machine.
        StateHasChanged();
    }

    /// <summary>
    /// Sequence numbers only need to be fixed and increasing within one builder, and each
    /// RenderFragment lambda gets its own builder, so nested fragments start their numbering again.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudCard>(0);
        builder.AddAttribute(1, "Square", true);
        builder.AddAttribute(2, "Class", "mt-3 custom-cart");
        builder.AddAttribute(3, "Elevation", 0);
        builder.AddAttribute(4, "ChildContent", (RenderFragment)(card =>
        {
            card.OpenComponent<MudCardHeader>(5);
            card.AddAttribute(6, "Class", "custom-cart-header spread-content center-content-vertical");
            card.AddAttribute(7, "ChildContent", (RenderFragment)BuildHeader);
            card.CloseComponent();
            card.OpenComponent<MudCardContent>(8);
            card.AddAttribute(9, "ChildContent", (RenderFragment)BuildContent);
            card.CloseComponent();
        }));
        builder.CloseComponent();
    }

    private void BuildHeader(RenderTreeBuilder header)
    {
        header.OpenComponent<MudText>(0);
        header.AddAttribute(1, "Typo", Typo.h6);
        header.AddAttribute(2, "ChildContent", (RenderFragment)(title =>
        {
            title.AddContent(3, "Machine Usage ");
            title.AddContent(4, Index);
        }));
        header.CloseComponent();
        // The Remove button's sequence numbers 5 to 11 are the same whether or not it is emitted,
        // which keeps the render diff aligned when IsEditable changes.
        if (IsEditable)
        {
            header.OpenComponent<MudButton>(5);
            header.AddAttribute(6, "Class", "c-white");
            header.AddAttribute(7, "Variant", Variant.Text);
            header.AddAttribute(8, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OnRemovedMachinery));
            header.AddAttribute(9, "StartIcon", CloseIcon);
            header.AddAttribute(10, "ChildContent", (RenderFragment)(text => text.AddContent(11, "Remove")));
            header.CloseComponent();
        }
    }

    private void BuildContent(RenderTreeBuilder content)
    {
        content.OpenComponent<MudGrid>(0);
        content.AddAttribute(1, "Class", "pa-3");
        content.AddAttribute(2, "ChildContent", (RenderFragment)(grid =>
        {
            // Items are spaced by 10 because AddItem uses sequence, +1 and +2; slot 50 is reserved
            // for bales, so notes keeps 60 whether or not bales is shown.
            AddItem(grid, 10, BuildCategoryField);
            AddItem(grid, 20, BuildMachineField);
            AddItem(grid, 30, BuildFuelField);
            AddItem(grid, 40, BuildOperationsField);
            if (ShowNumberOfBales)
            {
                AddItem(grid, 50, BuildBalesField);
            }
            AddItem(grid, 60, BuildNotesField);
        }));
        content.CloseComponent();
    }

    /// <summary>
    /// Wraps one field's content in a MudItem that spans the full 12 grid columns at the lg
    /// breakpoint.
    /// </summary>
    private static void AddItem(RenderTreeBuilder grid, int sequence, RenderFragment body)
    {
        grid.OpenComponent<MudItem>(sequence);
        grid.AddAttribute(sequence + 1, "lg", 12);
        grid.AddAttribute(sequence + 2, "ChildContent", body);
        grid.CloseComponent();
    }

    /// <summary>
    /// Uses sequence through sequence + 2; the label text sits in its own fragment and starts again
    /// at 0.
    /// </summary>
    private static void AddLabel(RenderTreeBuilder builder, int sequence, string text)
    {
        builder.OpenComponent<MudText>(sequence);
        builder.AddAttribute(sequence + 1, "Typo", Typo.subtitle1);
        builder.AddAttribute(sequence + 2, "ChildContent", (RenderFragment)(label => label.AddContent(0, text)));
        builder.CloseComponent();
    }

    /// <summary>
    /// Uses sequence through sequence + 9, so callers start it at 10 after a label at 0. The
    /// optionValue delegate picks which SelectModel property is stored: category stores Code, while
    /// machine and fuel store Content.
    /// </summary>
    private void AddSelect(RenderTreeBuilder builder, int sequence, string id, string value, Action<string> valueChanged,
        string placeholder, Expression<Func<string>> field, List<SelectModel> options, Func<SelectModel, string> optionValue)
    {
        builder.OpenComponent<MudSelect<string>>(sequence);
        builder.AddAttribute(sequence + 1, "zaldetor-id", id);
        builder.AddAttribute(sequence + 2, "ReadOnly", !IsEditable);
        builder.AddAttribute(sequence + 3, "Value", value);
        builder.AddAttribute(sequence + 4, "ValueChanged", EventCallback.Factory.Create<string>(this, valueChanged));
        builder.AddAttribute(sequence + 5, "Placeholder", placeholder);
        builder.AddAttribute(sequence + 6, "Variant", Variant.Text);
        builder.AddAttribute(sequence + 7, "AnchorOrigin", Origin.BottomCenter);
        builder.AddAttribute(sequence + 8, "For", field);
        builder.AddAttribute(sequence + 9, "ChildContent", (RenderFragment)(list =>
        {
            // Every option reuses sequence numbers 0 to 3 because all options come from the same
            // source lines in the loop.
            foreach (var item in options)
            {
                list.OpenComponent<MudSelectItem<string>>(0);
                list.AddAttribute(1, "Value", optionValue(item));
                list.AddAttribute(2, "ChildContent", (RenderFragment)(text => text.AddContent(3, item.Content)));
                list.CloseComponent();
            }
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Uses sequence through sequence + 10. T is inferred from the field and the bounds: 0d and
    /// 99999999d make T double for operations, and int literals make T int for bales.
    /// </summary>
    private void AddNumericField<T>(RenderTreeBuilder builder, int sequence, string id, Expression<Func<T>> field,
        string placeholder, T min, T max, T value, Action<T> valueChanged) where T : struct
    {
        builder.OpenComponent<MudNumericField<T>>(sequence);
        builder.AddAttribute(sequence + 1, "zaldetor-id", id);
        builder.AddAttribute(sequence + 2, "For", field);
        builder.AddAttribute(sequence + 3, "ReadOnly", !IsEditable);
        builder.AddAttribute(sequence + 4, "HideSpinButtons", true);
        builder.AddAttribute(sequence + 5, "Placeholder", placeholder);
        builder.AddAttribute(sequence + 6, "Variant", Variant.Text);
        builder.AddAttribute(sequence + 7, "Min", min);
        builder.AddAttribute(sequence + 8, "Max", max);
        builder.AddAttribute(sequence + 9, "Value", value);
        builder.AddAttribute(sequence + 10, "ValueChanged", EventCallback.Factory.Create<T>(this, valueChanged));
        builder.CloseComponent();
    }

    private void BuildCategoryField(RenderTreeBuilder builder)
    {
        AddLabel(builder, 0, "Machine category");
        // The ValueChanged lambda swaps the machine list in addition to storing the category.
        AddSelect(builder, 10, $"machinery_category_{Index - 1}_select", Machinery.category,
            s => OnMachineCategoryValueChanged(s), "Choose machine category", () => Machinery.category,
            MachineUseCategory, item => item.Code);
    }

    private void BuildMachineField(RenderTreeBuilder builder)
    {
        AddLabel(builder, 0, "Machine");
        AddSelect(builder, 10, $"machinery_machinery_{Index - 1}_select", Machinery.machinery,
            s => OnMachineValueChanged(s), "Choose machine", () => Machinery.machinery,
            MachineUse, item => item.Content);
    }

    private void BuildFuelField(RenderTreeBuilder builder)
    {
        AddLabel(builder, 0, "Fuel use");
        AddSelect(builder, 10, $"machinery_fuel_type_{Index - 1}_select", Machinery.fuel_type,
            value => Machinery.fuel_type = value, "Choose fuel use", () => Machinery.fuel_type,
            MachineUseFuelType, item => item.Content);
    }

    private void BuildOperationsField(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "d-flex align-items-center");
        AddLabel(builder, 2, "Number of operations");
        builder.OpenComponent<MudLink>(5);
        builder.AddAttribute(6, "Class", "ml-2");
        builder.AddAttribute(7, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () =>
        {
            // Passes this help text to the inherited OpenDialog when the info link is clicked.
            OpenDialog("Number of times field operation completed during the growing cycle for this crop.");
        }));
        builder.AddAttribute(8, "Underline", Underline.Always);
        builder.AddAttribute(9, "ChildContent", (RenderFragment)(link =>
        {
            link.OpenComponent<MudIcon>(10);
            link.AddAttribute(11, "Icon", InfoIcon);
            link.AddAttribute(12, "Color", Color.Primary);
            link.CloseComponent();
        }));
        builder.CloseComponent();
        builder.CloseElement();
        // Starts at 20 because the label and link above use sequence numbers 0 to 12.
        AddNumericField(builder, 20, $"machinery_operations_{Index - 1}_input", () => Machinery.operations,
            "Enter number of operations", 0d, 99999999d, Machinery.operations, value => Machinery.operations = value);
    }

    private void BuildBalesField(RenderTreeBuilder builder)
    {
        // The div wraps only the label, giving the same layout as the operations field but without
        // a help link.
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "d-flex align-items-center");
        AddLabel(builder, 2, "Number of bales");
        builder.CloseElement();
        AddNumericField(builder, 10, $"machinery_number_of_bales_{Index - 1}_input", () => Machinery.number_of_bales,
            "Enter number of bales", 0, 99999999, Machinery.number_of_bales, value => Machinery.number_of_bales = value);
    }

    private void BuildNotesField(RenderTreeBuilder builder)
    {
        AddLabel(builder, 0, "Notes");
        builder.OpenComponent<MudTextField<string>>(10);
        builder.AddAttribute(11, "zaldetor-id", $"machinery_notes_{Index - 1}_input");
        builder.AddAttribute(12, "Lines", 2);
        builder.AddAttribute(13, "ReadOnly", !IsEditable);
        builder.AddAttribute(14, "Placeholder", "Enter notes");
        // The cast is required because AddAttribute takes the value as object, and a lambda has no
        // type until it is converted; the For expression ties the field to Machinery.notes for
        // MudBlazor's validation.
        builder.AddAttribute(15, "For", (Expression<Func<string>>)(() => Machinery.notes));
        builder.AddAttribute(16, "Variant", Variant.Text);
        builder.AddAttribute(17, "Value", Machinery.notes);
        builder.AddAttribute(18, "ValueChanged", EventCallback.Factory.Create<string>(this, value => Machinery.notes = value));
        builder.CloseComponent();
    }
}
