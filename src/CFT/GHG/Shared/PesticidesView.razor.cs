/*
 * Renders one pesticide entry as an editable card, with a header showing its 1-based number and an
 * optional Remove button, and a grid of inputs bound directly to the fields of the Pesticide
 * model. BuildRenderTree builds the card and hands its header and body to BuildHeader and
 * BuildGrid. BuildGrid lays out each input through the AddItem, AddCaption and AddCodeSelect
 * helpers. Each input's ValueChanged callback writes straight into Pesticide, so the parent sees
 * edits in the same object it passed in. When IsEditable is false, every input is read-only or
 * disabled and the Remove button is not rendered.
 */
using System.Linq.Expressions;
using Zaldetor.Web.UI.Commons.Client.CFT.Misc;
using Zaldetor.Web.UI.Commons.Client.CFT.Models.Misc;
using Zaldetor.Web.UI.Commons.Client.Forms.Projects.PIN.Model;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;

namespace Zaldetor.Web.UI.Commons.Client.CFT.GHG.Shared
{
  public class PesticidesView : CommonDialogComponent
  {
    private const string RemoveIcon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M19 6.41L17.59 5 12 10.59 6.41 5 5 6.41 10.59 12 5 17.59 6.41 19 12 13.41 17.59 19 19 17.59 13.41 12z\"/>";
    private const string InfoIcon = "<path d=\"M0 0h24v24H0V0z\" fill=\"none\"/><path d=\"M11 7h2v2h-2zm0 4h2v6h-2zm1-9C6.48 2 2 6.48 2 12s4.48 10 10 10 10-4.48 10-10S17.52 2 12 2zm0 18c-4.41 0-8-3.59-8-8s3.59-8 8-8 8 3.59 8 8-3.59 8-8 8z\"/>";

    /// <summary>
    /// The model is mutated in place by the inputs below; the default instance only keeps bindings
    /// from hitting null before a parent supplies one.
    /// </summary>
    [Parameter] public PesticideFormModel Pesticide { get; set; } = new();

    [Parameter] public bool IsEditable { get; set; } = true;
    /// <summary>
    /// Required so a parent must supply it; OnRemovePesticide invokes it without a null check.
    /// </summary>
    [Parameter] public required Action<PesticideFormModel> OnRemoveAction { get; set; }

    /// <summary>
    /// Shown as the card number in the header; the element ids use Index - 1, so Index is treated
    /// as 1-based.
    /// </summary>
    [Parameter] public int Index { get; set; }

    /// <summary>
    /// Passes the bound model instance rather than an index, so the parent can find and remove the
    /// entry by reference.
    /// </summary>
    public void OnRemovePesticide()
    {
      OnRemoveAction(Pesticide);
    }

    /// <summary>
    /// Turns a category code into its display text for the select. Values of 0 or less show as
    /// empty, which leaves the placeholder visible. Otherwise it matches the option whose Code
    /// string equals the number, for example 3 matches Code "3". A code with no matching option
    /// also shows empty.
    /// </summary>
    private Func<int, string> category = (int p) =>
    {
      return p <= 0 ? string.Empty : PesticideSelect.PesticideCategory
      .Where(c => c.Code == p.ToString())
      ?.FirstOrDefault()?.Content ?? string.Empty;
    };

    /// <summary>
    /// Same lookup as category, but against the pesticide-type option list.
    /// </summary>
    private Func<int, string> type = (int p) =>
    {
      return p <= 0 ? string.Empty : PesticideSelect.PesticidePesticideType
      .Where(c => c.Code == p.ToString())
      ?.FirstOrDefault()?.Content ?? string.Empty;
    };

    /// <summary>
    /// Sequence numbers inside nested fragments continue the outer numbering. They must stay
    /// constant per call site so the renderer can diff rebuilds correctly.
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
        card.AddAttribute(9, "ChildContent", (RenderFragment)(content =>
        {
          content.OpenComponent<MudGrid>(10);
          content.AddAttribute(11, "Class", "pa-3");
          content.AddAttribute(12, "ChildContent", (RenderFragment)BuildGrid);
          content.CloseComponent();
        }));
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
        title.AddContent(3, "Pesticide ");
        title.AddContent(4, Index);
      }));
      header.CloseComponent();

      // Non-editable cards omit the button entirely rather than disabling it.
      if (IsEditable)
      {
        header.OpenComponent<MudButton>(5);
        header.AddAttribute(6, "Class", "c-white");
        header.AddAttribute(7, "Variant", Variant.Text);
        header.AddAttribute(8, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OnRemovePesticide));
        header.AddAttribute(9, "StartIcon", RemoveIcon);
        header.AddAttribute(10, "ChildContent", (RenderFragment)(text => text.AddContent(11, "Remove")));
        header.CloseComponent();
      }
    }

    /// <summary>
    /// Column widths in MudGrid follow a 12-column row at the lg breakpoint. The items at 6+6 put
    /// rate value and unit side by side, and 3+1+8 place the caption, number field and slider on
    /// one row.
    /// </summary>
    private void BuildGrid(RenderTreeBuilder grid)
    {
      AddItem(grid, 0, 12, null, null, item =>
      {
        AddCaption(item, 0, "Category");
        AddCodeSelect(item, 1, $"pesticide_category_id_{Index - 1}_select", category, () => Pesticide.category_id,
          "Choose category", Pesticide.category_id, value => Pesticide.category_id = value, PesticideSelect.PesticideCategory);
      });

      AddItem(grid, 1, 12, null, null, item =>
      {
        AddCaption(item, 0, "Type");
        AddCodeSelect(item, 1, $"pesticide_type_id_{Index - 1}_select", type, () => Pesticide.type_id,
          "Choose type", Pesticide.type_id, value => Pesticide.type_id = value, PesticideSelect.PesticidePesticideType);
      });

      // A caption-only item with bottom padding removed, so it sits directly above the value and
      // unit fields that drop their top padding.
      AddItem(grid, 2, 12, "pb-0", null, item => AddCaption(item, 0, "Application rate"));

      AddItem(grid, 3, 6, "pt-0", null, item =>
      {
        item.OpenComponent<MudNumericField<double>>(0);
        item.AddAttribute(1, "zaldetor-id", $"pesticide_application_rate_value_{Index - 1}_input");
        // The d suffix makes the boxed bounds doubles, matching the field's double type parameter;
        // the accepted range is 0 to 50000.
        item.AddAttribute(2, "Min", 0d);
        item.AddAttribute(3, "Max", 50000d);
        item.AddAttribute(4, "ReadOnly", !IsEditable);
        item.AddAttribute(5, "HideSpinButtons", true);
        item.AddAttribute(6, "Placeholder", "Enter application rate value");
        item.AddAttribute(7, "Variant", Variant.Text);
        item.AddAttribute(8, "Value", Pesticide.application_rate.Value);
        item.AddAttribute(9, "ValueChanged", EventCallback.Factory.Create<double>(this, value => Pesticide.application_rate.Value = value));
        item.CloseComponent();
      });

      AddItem(grid, 4, 6, "pt-0", null, item =>
      {
        item.OpenComponent<MudSelect<string>>(0);
        item.AddAttribute(1, "zaldetor-id", $"pesticide_application_rate_unit_{Index - 1}_select");
        item.AddAttribute(2, "ReadOnly", !IsEditable);
        // MudSelect uses the For expression to identify the bound field, for example when linking
        // the input to validation.
        item.AddAttribute(3, "For", (Expression<Func<string>>)(() => Pesticide.application_rate.Unit));
        item.AddAttribute(4, "Placeholder", "Choose application rate unit");
        item.AddAttribute(5, "Variant", Variant.Text);
        item.AddAttribute(6, "AnchorOrigin", Origin.BottomCenter);
        item.AddAttribute(7, "Value", Pesticide.application_rate.Unit);
        item.AddAttribute(8, "ValueChanged", EventCallback.Factory.Create<string>(this, value => Pesticide.application_rate.Unit = value));
        item.AddAttribute(9, "ChildContent", (RenderFragment)(list =>
        {
          // Units are stored as their display text, not a code, so Value and the shown text are
          // both option.Content.
          foreach (var option in PesticideSelect.PesticideApplicationRateUnit)
          {
            list.OpenComponent<MudSelectItem<string>>(10);
            list.AddAttribute(11, "Value", option.Content);
            list.AddAttribute(12, "ChildContent", (RenderFragment)(text => text.AddContent(13, option.Content)));
            list.CloseComponent();
          }
        }));
        item.CloseComponent();
      });

      AddItem(grid, 5, 3, "d-flex", "align-items: center !important;", item =>
      {
        item.OpenElement(0, "div");
        item.AddAttribute(1, "class", "d-flex align-items-center");
        AddCaption(item, 2, "Active ingredient %");
        item.OpenComponent<MudLink>(3);
        item.AddAttribute(4, "Class", "ml-2");
        // OpenDialog comes from CommonDialogComponent; only the title text is passed here.
        item.AddAttribute(5, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OpenDialog("Concentration of the active ingredient")));
        item.AddAttribute(6, "Underline", Underline.Always);
        item.AddAttribute(7, "ChildContent", (RenderFragment)(link =>
        {
          link.OpenComponent<MudIcon>(8);
          link.AddAttribute(9, "Icon", InfoIcon);
          link.AddAttribute(10, "Color", Color.Primary);
          link.CloseComponent();
        }));
        item.CloseComponent();
        item.CloseElement();
      });

      AddItem(grid, 6, 1, "d-flex", "align-items: center !important;", item =>
      {
        // This field and the slider below both read and write percentage_rate. Whichever one
        // changes, the next render shows the same value in both.
        item.OpenComponent<MudNumericField<int>>(0);
        item.AddAttribute(1, "zaldetor-id", $"pesticide_percentage_rate_{Index - 1}_input");
        // Integer bounds here, unlike the double rate field, because the type parameter is int;
        // the range is 0 to 100.
        item.AddAttribute(2, "Min", 0);
        item.AddAttribute(3, "Max", 100);
        item.AddAttribute(4, "ReadOnly", !IsEditable);
        item.AddAttribute(5, "HideSpinButtons", true);
        item.AddAttribute(6, "Variant", Variant.Text);
        item.AddAttribute(7, "For", (Expression<Func<int>>)(() => Pesticide.percentage_rate));
        item.AddAttribute(8, "Label", "Percentage rate");
        item.AddAttribute(9, "Value", Pesticide.percentage_rate);
        item.AddAttribute(10, "ValueChanged", EventCallback.Factory.Create<int>(this, value => Pesticide.percentage_rate = value));
        item.CloseComponent();
      });

      AddItem(grid, 7, 8, null, null, item =>
      {
        item.OpenComponent<MudSlider<int>>(0);
        item.AddAttribute(1, "zaldetor-id", $"pesticide_percentage_rate_{Index - 1}_slider");
        item.AddAttribute(2, "Disabled", !IsEditable);
        item.AddAttribute(3, "Min", 0);
        item.AddAttribute(4, "Max", 100);
        item.AddAttribute(5, "Color", Color.Primary);
        item.AddAttribute(6, "Value", Pesticide.percentage_rate);
        item.AddAttribute(7, "ValueChanged", EventCallback.Factory.Create<int>(this, value => Pesticide.percentage_rate = value));
        // The slider's child content shows the current value, for example "Value: 40%".
        item.AddAttribute(8, "ChildContent", (RenderFragment)(text =>
        {
          text.AddContent(9, "Value: ");
          text.AddContent(10, Pesticide.percentage_rate.ToString());
          text.AddContent(11, "%");
        }));
        item.CloseComponent();
      });

      AddItem(grid, 8, 12, null, null, item =>
      {
        AddCaption(item, 0, "Notes");
        item.OpenComponent<MudTextField<string>>(1);
        item.AddAttribute(2, "zaldetor-id", $"pesticide_notes_{Index - 1}_input");
        item.AddAttribute(3, "Lines", 2);
        item.AddAttribute(4, "ReadOnly", !IsEditable);
        item.AddAttribute(5, "Placeholder", "Enter notes");
        item.AddAttribute(6, "For", (Expression<Func<string>>)(() => Pesticide.notes));
        item.AddAttribute(7, "Variant", Variant.Text);
        item.AddAttribute(8, "Value", Pesticide.notes);
        item.AddAttribute(9, "ValueChanged", EventCallback.Factory.Create<string>(this, value => Pesticide.notes = value));
        item.CloseComponent();
      });
    }

    /// <summary>
    /// Wraps the item in a region so callers can number their own content from 0 without clashing
    /// with sibling items. The outer sequence must be unique among the items of one grid.
    /// </summary>
    private static void AddItem(RenderTreeBuilder builder, int sequence, int lg, string? cssClass, string? style, RenderFragment content)
    {
      builder.OpenRegion(sequence);
      builder.OpenComponent<MudItem>(0);
      builder.AddAttribute(1, "lg", lg);
      // Class and Style are added only when given, so a null leaves the MudItem parameter at its
      // default instead of setting it to null.
      if (cssClass != null)
      {
        builder.AddAttribute(2, "Class", cssClass);
      }
      if (style != null)
      {
        builder.AddAttribute(3, "Style", style);
      }
      builder.AddAttribute(4, "ChildContent", content);
      builder.CloseComponent();
      builder.CloseRegion();
    }

    /// <summary>
    /// Also uses a region, which lets it be nested inside items that already used low sequence
    /// numbers.
    /// </summary>
    private static void AddCaption(RenderTreeBuilder builder, int sequence, string caption)
    {
      builder.OpenRegion(sequence);
      builder.OpenComponent<MudText>(0);
      builder.AddAttribute(1, "Typo", Typo.subtitle1);
      builder.AddAttribute(2, "ChildContent", (RenderFragment)(text => text.AddContent(3, caption)));
      builder.CloseComponent();
      builder.CloseRegion();
    }

    /// <summary>
    /// Builds an integer-valued select from a list of code and text options. toStringFunc renders
    /// the selected value as text, setValue writes it back to the model, and field feeds the For
    /// parameter. The value argument is read once per render, so the current model value must be
    /// passed on every rebuild.
    /// </summary>
    private void AddCodeSelect(RenderTreeBuilder builder, int sequence, string id, Func<int, string> toStringFunc,
      Expression<Func<int>> field, string placeholder, int value, Action<int> setValue, List<SelectModel> options)
    {
      builder.OpenRegion(sequence);
      builder.OpenComponent<MudSelect<int>>(0);
      builder.AddAttribute(1, "zaldetor-id", id);
      builder.AddAttribute(2, "ReadOnly", !IsEditable);
      builder.AddAttribute(3, "ToStringFunc", toStringFunc);
      builder.AddAttribute(4, "For", field);
      builder.AddAttribute(5, "Placeholder", placeholder);
      builder.AddAttribute(6, "Variant", Variant.Text);
      builder.AddAttribute(7, "AnchorOrigin", Origin.BottomCenter);
      builder.AddAttribute(8, "Value", value);
      builder.AddAttribute(9, "ValueChanged", EventCallback.Factory.Create<int>(this, setValue));
      builder.AddAttribute(10, "ChildContent", (RenderFragment)(list =>
      {
        // Every option Code must parse as an integer; int.Parse throws a FormatException during
        // rendering otherwise.
        foreach (var option in options)
        {
          list.OpenComponent<MudSelectItem<int>>(11);
          list.AddAttribute(12, "Value", int.Parse(option.Code));
          list.AddAttribute(13, "ChildContent", (RenderFragment)(text => text.AddContent(14, option.Content)));
          list.CloseComponent();
        }
      }));
      builder.CloseComponent();
      builder.CloseRegion();
    }
  }
}
