// ReSharper disable ConvertPropertyToExpressionBody
// ReSharper disable IdentifierTypo
// ReSharper disable InconsistentNaming
namespace Zaldetor.Web.UI.Commons.Client.CFT.GHG.Shared;

using System.Linq.Expressions;
using CFT.Misc;
using CFT.Models.Misc;
using Forms.Projects.PIN.Model;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;

/// <summary>
/// Renders one bedding entry as a MudBlazor card, building the render tree by hand: a header with a
/// numbered title and an optional Remove button, then a grid holding a bedding type select, a
/// quantity field and a unit select. Each input reads from and writes back into the Bedding object
/// the parent passes in, so edits change that shared instance directly. Removal goes back to the
/// parent through OnRemoveAction, which receives that same instance. IsEditable both hides the
/// Remove button and makes every input read-only. Sequence numbers run from 0 to 89 across the
/// helper methods, and each is used only once.
/// </summary>
public class BeddingView : ComponentBase
{
    /// <summary>
    /// Called with the bound Bedding when Remove is clicked, so the parent can find and drop that
    /// exact object from its own list.
    /// </summary>
    [Parameter]
    public Action<BeddingFormModel> OnRemoveAction { get; set; }

#pragma warning disable BL0007
    /// <summary>
    /// Index is shown as the title number ("Bedding 2"), while the zaldetor-id attributes use Index
    /// - 1. For example, Index 2 gives bedding_type_1_select.
    /// </summary>
    [Parameter]
    public int Index { get; set; }

    /// <summary>
    /// Reached through the EventCallback built in RenderHeader. Because that callback's receiver is
    /// this component, Blazor re-renders it after the handler runs.
    /// </summary>
    public void OnRemoveBedding()
    {
        OnRemoveAction.Invoke(Bedding);
    }

    /// <summary>
    /// The inputs mutate this object in place. When the parent supplies its own instance, the
    /// parent sees every edit without any change callback.
    /// </summary>
    [Parameter]
    public BeddingFormModel Bedding { get; set; } = new BeddingFormModel();

    [Parameter]
    public bool IsEditable { get; set; } = true;

    /// <summary>
    /// Used as the select's ToStringFunc to turn the stored int code into its label. BeddingType
    /// holds string codes, so p is compared through ToString. For example, p = 3 matches Code "3"
    /// and returns that item's Content. Zero, negative or unknown codes give an empty string.
    /// </summary>
    readonly Func<int, string?> type = (int p) =>
    {
        if (p <= 0)
        {
            return string.Empty;
        }

        return ManureSelect.BeddingType.Where(c => c.Code == p.ToString())?.FirstOrDefault<SelectModel>()?.Content ?? string.Empty;
    };
#pragma warning restore BL0007

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudCard>(0);
        builder.AddAttribute(1, "Square", true);
        builder.AddAttribute(2, "Class", "mt-3 custom-cart");
        builder.AddAttribute(3, "Elevation", 0);
        // The card body is split between two delegates: RenderHeader fills MudCardHeader and
        // RenderContent fills MudCardContent.
        builder.AddAttribute(4, "ChildContent", (RenderFragment)(card =>
        {
            card.OpenComponent<MudCardHeader>(5);
            card.AddAttribute(6, "Class", "custom-cart-header spread-content center-content-vertical");
            card.AddAttribute(7, "ChildContent", (RenderFragment)RenderHeader);
            card.CloseComponent();
            card.AddMarkupContent(20, "\r\n    ");
            card.OpenComponent<MudCardContent>(21);
            card.AddAttribute(22, "ChildContent", (RenderFragment)RenderContent);
            card.CloseComponent();
        }));
        builder.CloseComponent();
    }

    private void RenderHeader(RenderTreeBuilder header)
    {
        header.OpenComponent<MudText>(8);
        header.AddAttribute(9, "Typo", Typo.h6);
        // The title combines literal text with the current Index, so renumbering entries in the
        // parent updates the heading on the next render.
        header.AddAttribute(10, "ChildContent", (RenderFragment)(title =>
        {
            title.AddContent(11, "Bedding ");
            title.AddContent(12, Index);
        }));
        header.CloseComponent();

        // The Remove button is left out entirely when the entry is not editable, rather than being
        // rendered disabled.
        if (IsEditable)
        {
            header.OpenComponent<MudButton>(13);
            header.AddAttribute(14, "Class", "c-white");
            header.AddAttribute(15, "Variant", Variant.Text);
            header.AddAttribute(16, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OnRemoveBedding));
            header.AddAttribute(17, "StartIcon", Icons.Material.Filled.Close);
            header.AddAttribute(18, "ChildContent", (RenderFragment)(button => button.AddContent(19, "Remove")));
            header.CloseComponent();
        }
    }

    private void RenderContent(RenderTreeBuilder content)
    {
        content.OpenComponent<MudGrid>(23);
        content.AddAttribute(24, "Class", "pa-3");
        // Layout: the type select takes a full-width row, a label takes the next full row, and
        // then quantity and unit sit side by side at lg 6 each.
        content.AddAttribute(25, "ChildContent", (RenderFragment)(grid =>
        {
            grid.OpenComponent<MudItem>(26);
            grid.AddAttribute(27, "lg", 12);
            grid.AddAttribute(28, "ChildContent", (RenderFragment)RenderTypeSelect);
            grid.CloseComponent();
            grid.AddMarkupContent(48, "\r\n\r\n            ");

            grid.OpenComponent<MudItem>(49);
            grid.AddAttribute(50, "lg", 12);
            grid.AddAttribute(51, "Class", "pb-0");
            grid.AddAttribute(52, "ChildContent", (RenderFragment)(item =>
            {
                item.OpenComponent<MudText>(53);
                item.AddAttribute(54, "Typo", Typo.subtitle1);
                item.AddAttribute(55, "ChildContent", (RenderFragment)(label => label.AddContent(56, "Bedding quantity")));
                item.CloseComponent();
            }));
            grid.CloseComponent();
            grid.AddMarkupContent(57, "\r\n            ");

            grid.OpenComponent<MudItem>(58);
            grid.AddAttribute(59, "lg", 6);
            grid.AddAttribute(60, "Class", "pt-0");
            grid.AddAttribute(61, "ChildContent", (RenderFragment)RenderQuantityField);
            grid.CloseComponent();
            grid.AddMarkupContent(72, "\r\n            ");

            grid.OpenComponent<MudItem>(73);
            grid.AddAttribute(74, "lg", 6);
            grid.AddAttribute(75, "Class", "pt-0");
            grid.AddAttribute(76, "ChildContent", (RenderFragment)RenderUnitSelect);
            grid.CloseComponent();
        }));
        content.CloseComponent();
    }

    private void RenderTypeSelect(RenderTreeBuilder item)
    {
        item.OpenComponent<MudText>(29);
        item.AddAttribute(30, "Typo", Typo.subtitle1);
        item.AddAttribute(31, "ChildContent", (RenderFragment)(label => label.AddContent(32, "Bedding type")));
        item.CloseComponent();
        item.AddMarkupContent(33, "\r\n                ");

        item.OpenComponent<MudSelect<int>>(34);
        item.AddAttribute(35, "zaldetor-id", $"bedding_type_{Index - 1}_select");
        item.AddAttribute(36, "ReadOnly", !IsEditable);
        item.AddAttribute(37, "ToStringFunc", type);
        item.AddAttribute(38, "Placeholder", "Choose bedding type");
        item.AddAttribute(39, "Variant", Variant.Text);
        item.AddAttribute(40, "AnchorOrigin", Origin.BottomCenter);
        item.AddAttribute(41, "Value", Bedding.type);
        // The two-way binding is done by hand: Value feeds the current Bedding.type, and
        // ValueChanged stores the chosen code back on the model.
        item.AddAttribute(42, "ValueChanged", EventCallback.Factory.Create<int>(this, (int value) => Bedding.type = value));
        item.AddAttribute(43, "ChildContent", (RenderFragment)(options =>
        {
            // One option is rendered per BeddingType entry. int.Parse turns each string Code into
            // the int value the select stores, so a Code that isn't numeric would throw while
            // rendering.
            foreach (var option in ManureSelect.BeddingType)
            {
                options.OpenComponent<MudSelectItem<int>>(44);
                options.AddAttribute(45, "Value", int.Parse(option.Code));
                options.AddAttribute(46, "ChildContent", (RenderFragment)(text => text.AddContent(47, option.Content)));
                options.CloseComponent();
            }
        }));
        item.CloseComponent();
    }

    private void RenderQuantityField(RenderTreeBuilder item)
    {
        // Bedding.quantity is dereferenced here without a check, so it has to be non-null before
        // this renders. Input is capped at 9999999.
        item.OpenComponent<MudNumericField<double>>(62);
        item.AddAttribute(63, "zaldetor-id", $"bedding_quantity_value_{Index - 1}_input");
        item.AddAttribute(64, "Max", 9999999d);
        item.AddAttribute(65, "ReadOnly", !IsEditable);
        item.AddAttribute(66, "HideSpinButtons", true);
        item.AddAttribute(67, "Placeholder", "Enter number");
        // The For expression points MudBlazor's validation at quantity.Value, so any messages for
        // that member show on this field.
        item.AddAttribute(68, "For", (Expression<Func<double>>)(() => Bedding.quantity.Value));
        item.AddAttribute(69, "Variant", Variant.Text);
        item.AddAttribute(70, "Value", Bedding.quantity.Value);
        item.AddAttribute(71, "ValueChanged", EventCallback.Factory.Create<double>(this, (double value) => Bedding.quantity.Value = value));
        item.CloseComponent();
    }

    private void RenderUnitSelect(RenderTreeBuilder item)
    {
        item.OpenComponent<MudSelect<string>>(77);
        item.AddAttribute(78, "zaldetor-id", $"bedding_quantity_unit_{Index - 1}_select");
        item.AddAttribute(79, "ReadOnly", !IsEditable);
        item.AddAttribute(80, "Placeholder", "Choose bedding quantity unit ");
        item.AddAttribute(81, "Variant", Variant.Text);
        item.AddAttribute(82, "AnchorOrigin", Origin.BottomCenter);
        // The unit is kept as its string Code with no conversion, unlike the type select, which
        // parses its codes to int.
        item.AddAttribute(83, "Value", Bedding.quantity.Unit);
        item.AddAttribute(84, "ValueChanged", EventCallback.Factory.Create<string>(this, (string value) => Bedding.quantity.Unit = value));
        item.AddAttribute(85, "ChildContent", (RenderFragment)(options =>
        {
            // Options come from BeddingAmountUnit. Each option's Code is the stored value and its
            // Content is the text shown.
            foreach (var option in ManureSelect.BeddingAmountUnit)
            {
                options.OpenComponent<MudSelectItem<string>>(86);
                options.AddAttribute(87, "Value", option.Code);
                options.AddAttribute(88, "ChildContent", (RenderFragment)(text => text.AddContent(89, option.Content)));
                options.CloseComponent();
            }
        }));
        item.CloseComponent();
    }
}
