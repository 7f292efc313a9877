/*
 * Renders one co-product card in code: a header titled with Index, and a body with a name field
 * and a percentage entered through a numeric field and a slider. BuildRenderTree builds the card
 * shell and hands its header and body to RenderHeader and RenderContent. RenderContent in turn
 * hands each grid item to RenderNameItem and RenderValueItem. Those two share RenderLabel, which
 * draws a caption and an info link that passes its hint text to the inherited OpenDialog. Every
 * input writes straight back into the CoProduct parameter. IsEditable decides both whether the
 * inputs are disabled and whether the Remove button appears.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using Zaldetor.Web.UI.Commons.Client.CFT.Models.Misc;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using MudBlazor;
using Underline = MudBlazor.Underline;

namespace Zaldetor.Web.UI.Commons.Client.CFT.GHG.Shared;

public class CoProductsView : CommonDialogComponent {
    /// <summary>
    /// SVG path markup passed as icon content: the cross is the Remove button's start icon and the
    /// circled "i" is the label's info link.
    /// </summary>
    private const string CloseIcon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M19 6.41L17.59 5 12 10.59 6.41 5 5 6.41 10.59 12 5 17.59 6.41 19 12 13.41 17.59 19 19 17.59 13.41 12z\"/>";
    private const string InfoIcon = "<path d=\"M0 0h24v24H0V0z\" fill=\"none\"/><path d=\"M11 7h2v2h-2zm0 4h2v6h-2zm1-9C6.48 2 2 6.48 2 12s4.48 10 10 10 10-4.48 10-10S17.52 2 12 2zm0 18c-4.41 0-8-3.59-8-8s3.59-8 8-8 8 3.59 8 8-3.59 8-8 8z\"/>";

    [Parameter]
    public required Action<CoProductsFormModel> OnRemoveAction { get; set; } // Action to remove a co-product from the list

    [Parameter]
    public CoProductsFormModel CoProduct { get; set; } = new CoProductsFormModel(); // Default value for co-product

    [Parameter]
    public int Index { get; set; } = 0;

    [Parameter]
    public bool IsEditable { get; set; } = true;

    /// <summary>
    /// Hands the bound CoProduct to the parent's callback; this component does not change any list
    /// itself.
    /// </summary>
    public void OnRemoveCoProducts() {
        OnRemoveAction.Invoke(CoProduct);
    }

    /// <summary>
    /// Sequence numbers are fixed per source position so Blazor's diff can match frames between
    /// renders; each nested RenderFragment gets its own builder and so starts again at 0.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder) {
        builder.OpenComponent<MudCard>(0);
        builder.AddAttribute(1, "Square", true);
        builder.AddAttribute(2, "Class", "mt-3 custom-cart");
        builder.AddAttribute(3, "Elevation", 0);
        builder.AddAttribute(4, "ChildContent", (RenderFragment)(card => {
            card.OpenComponent<MudCardHeader>(0);
            card.AddAttribute(1, "Class", "custom-cart-header spread-content center-content-vertical");
            card.AddAttribute(2, "ChildContent", new RenderFragment(RenderHeader));
            card.CloseComponent();
            card.OpenComponent<MudCardContent>(3);
            card.AddAttribute(4, "ChildContent", new RenderFragment(RenderContent));
            card.CloseComponent();
        }));
        builder.CloseComponent();
    }

    private void RenderHeader(RenderTreeBuilder builder) {
        builder.OpenComponent<MudText>(0);
        builder.AddAttribute(1, "Typo", Typo.h6);
        builder.AddAttribute(2, "ChildContent", (RenderFragment)(title => {
            title.AddContent(0, "Co-Product ");
            title.AddContent(1, Index);
        }));
        builder.CloseComponent();
        // For read-only cards the Remove button is left out of the tree entirely rather than
        // disabled.
        if (IsEditable) {
            builder.OpenComponent<MudButton>(3);
            builder.AddAttribute(4, "Class", "c-white");
            builder.AddAttribute(5, "Variant", Variant.Text);
            // Creating the callback with this as receiver makes Blazor re-render this component
            // after the click.
            builder.AddAttribute(6, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OnRemoveCoProducts));
            builder.AddAttribute(7, "StartIcon", CloseIcon);
            builder.AddAttribute(8, "ChildContent", (RenderFragment)(label => label.AddContent(0, "Remove")));
            builder.CloseComponent();
        }
    }

    private void RenderContent(RenderTreeBuilder builder) {
        builder.OpenComponent<MudGrid>(0);
        builder.AddAttribute(1, "Class", "pa-3");
        builder.AddAttribute(2, "ChildContent", (RenderFragment)(grid => {
            grid.OpenComponent<MudItem>(0);
            grid.AddAttribute(1, "lg", 12);
            grid.AddAttribute(2, "ChildContent", new RenderFragment(RenderNameItem));
            grid.CloseComponent();
            grid.OpenComponent<MudItem>(3);
            grid.AddAttribute(4, "lg", 12);
            grid.AddAttribute(5, "ChildContent", new RenderFragment(RenderValueItem));
            grid.CloseComponent();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Writes into the caller's builder using sequence numbers 0 to 9, which is why RenderNameItem
    /// and RenderValueItem continue from 10 in the same builder.
    /// </summary>
    private void RenderLabel(RenderTreeBuilder builder, string label, string hint) {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "d-flex align-items-center");
        builder.OpenComponent<MudText>(2);
        builder.AddAttribute(3, "Typo", Typo.subtitle1);
        builder.AddAttribute(4, "ChildContent", (RenderFragment)(text => text.AddContent(0, label)));
        builder.CloseComponent();
        builder.OpenComponent<MudLink>(5);
        builder.AddAttribute(6, "Class", "ml-2");
        // The lambda captures hint, so each label's link opens its own text.
        Action showHint = () => OpenDialog(hint);
        builder.AddAttribute(7, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, showHint));
        builder.AddAttribute(8, "Underline", Underline.Always);
        builder.AddAttribute(9, "ChildContent", (RenderFragment)(link => {
            link.OpenComponent<MudIcon>(0);
            link.AddAttribute(1, "Icon", InfoIcon);
            link.AddAttribute(2, "Color", Color.Primary);
            link.CloseComponent();
        }));
        builder.CloseComponent();
        builder.CloseElement();
    }

    private void RenderNameItem(RenderTreeBuilder builder) {
        RenderLabel(builder, "Type of co-product", "For example 'straw', or 'sugar beet pulp'");

        // Passed as For so the text field can tie itself to CoProduct.name for validation.
        Expression<Func<string>> nameField = () => CoProduct.name;
        builder.OpenComponent<MudTextField<string>>(10);
        // Ids are zero-based while the title is one-based: Index 2 yields co_product_name_1_input.
        builder.AddAttribute(11, "id", $"co_product_name_{Index - 1}_input");
        // Required follows IsEditable, so read-only cards carry no required marker on a field the
        // user cannot change.
        builder.AddAttribute(12, "Required", IsEditable);
        builder.AddAttribute(13, "For", nameField);
        builder.AddAttribute(14, "Disabled", !IsEditable);
        builder.AddAttribute(15, "MaxLength", 50);
        builder.AddAttribute(16, "Placeholder", "Enter name");
        builder.AddAttribute(17, "Variant", Variant.Text);
        builder.AddAttribute(18, "Value", CoProduct.name);
        // Writes the typed text straight into CoProduct; this component keeps no copy of its own.
        builder.AddAttribute(19, "ValueChanged", EventCallback.Factory.Create<string>(this, value => CoProduct.name = value));
        builder.CloseComponent();
    }

    private void RenderValueItem(RenderTreeBuilder builder) {
        // Worked case from the hint: straw worth 100 against grain worth 1000 gives 100 / 1000 =
        // 10%, the number entered here.
        RenderLabel(builder, "Value relative to crop", "Enter value for co-product as a % relative to primary crop. For example, if Grain $1000, Straw $100, enter 10%.");

        Expression<Func<int>> valueField = () => CoProduct.percentage_main_value;
        builder.OpenElement(10, "div");
        builder.AddAttribute(11, "class", "d-flex");
        builder.OpenComponent<MudNumericField<int>>(12);
        builder.AddAttribute(13, "id", $"co_product_percentage_main_value_{Index - 1}_input");
        builder.AddAttribute(14, "Required", IsEditable);
        builder.AddAttribute(15, "For", valueField);
        builder.AddAttribute(16, "Style", "width: 98%!important;");
        builder.AddAttribute(17, "Disabled", !IsEditable);
        // The numeric field and the slider use the same 0 to 100 range and bind the same property.
        builder.AddAttribute(18, "Min", 0);
        builder.AddAttribute(19, "Max", 100);
        builder.AddAttribute(20, "Label", "Value");
        builder.AddAttribute(21, "Value", CoProduct.percentage_main_value);
        // Both ValueChanged callbacks write the same property, and each callback re-renders this
        // component, so typing a number moves the slider and dragging the slider updates the
        // number.
        builder.AddAttribute(22, "ValueChanged", EventCallback.Factory.Create<int>(this, value => CoProduct.percentage_main_value = value));
        builder.CloseComponent();
        // Static markup that places the (%) unit beside the numeric field.
        builder.AddMarkupContent(23, "<div class=\"d-flex align-center\">(%)</div>");
        builder.CloseElement();

        builder.OpenComponent<MudSlider<int>>(24);
        builder.AddAttribute(25, "id", $"co_product_percentage_main_value_{Index - 1}_slider");
        builder.AddAttribute(26, "Disabled", !IsEditable);
        builder.AddAttribute(27, "Min", 0);
        builder.AddAttribute(28, "Max", 100);
        builder.AddAttribute(29, "Color", Color.Primary);
        builder.AddAttribute(30, "Value", CoProduct.percentage_main_value);
        builder.AddAttribute(31, "ValueChanged", EventCallback.Factory.Create<int>(this, value => CoProduct.percentage_main_value = value));
        // Caption showing the current value, for example "Value: 10%".
        builder.AddAttribute(32, "ChildContent", (RenderFragment)(content => {
            content.AddContent(0, "Value: ");
            content.AddContent(1, CoProduct.percentage_main_value.ToString());
            content.AddContent(2, "%");
        }));
        builder.CloseComponent();
    }
}
