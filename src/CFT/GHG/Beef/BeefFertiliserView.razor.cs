/*
 * Renders one fertiliser application as a card by building the Blazor render tree in code rather
 * than from markup. BuildRenderTree lays out the card and passes the header and the field grid to
 * BuildHeader and BuildFields. Those compose small helpers that each wrap their output in a
 * region, so every helper can number its own frames from zero. Every input reads from and writes
 * straight back into the shared Fertiliser model through EventCallbacks whose receiver is this
 * component, so each change re-renders the card. That re-render is what shows or hides the custom
 * NPK block when the type changes. The application date is mirrored in a local field, seeded once
 * from the model and written back as text.
 */
using System.Linq.Expressions;
using Zaldetor.Web.UI.Commons.Client.CFT.Models.Misc;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;
using Zaldetor.Web.UI.Commons.Client.CFT.Misc;
using Zaldetor.Web.UI.Commons.Client.CFT.GHG.Shared;
using Zaldetor.Web.UI.Commons.Client.Forms.Projects.PIN.Model;

namespace Zaldetor.Web.UI.Commons.Client.CFT.GHG.Beef;

public class BeefFertiliserView : CommonDialogComponent
{
    /// <summary>
    /// SVG path markup passed as-is to the Remove button's StartIcon.
    /// </summary>
    private const string RemoveIcon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M19 6.41L17.59 5 12 10.59 6.41 5 5 6.41 10.59 12 5 17.59 6.41 19 12 13.41 17.59 19 19 17.59 13.41 12z\"/>";
    /// <summary>
    /// SVG path markup drawn by the info icon beside each label that has help text.
    /// </summary>
    private const string InfoIcon = "<path d=\"M0 0h24v24H0V0z\" fill=\"none\"/><path d=\"M11 7h2v2h-2zm0 4h2v6h-2zm1-9C6.48 2 2 6.48 2 12s4.48 10 10 10 10-4.48 10-10S17.52 2 12 2zm0 18c-4.41 0-8-3.59-8-8s3.59-8 8-8 8 3.59 8 8-3.59 8-8 8z\"/>";
    /// <summary>
    /// Shared help text for the three nitrogen-form sliders; this component shows it but does not
    /// check the sum itself.
    /// </summary>
    private const string NpkComponentsHelp = "Sum of components must equal value entered in '%N' above.";

    /// <summary>
    /// The model every field binds to and mutates in place; the parent owns it and sees the edits
    /// without any extra callback.
    /// </summary>
    [Parameter] public FertiliserFormModel Fertiliser { get; set; } = new();
    /// <summary>
    /// When false, selects, the amount and the date become read-only, sliders are disabled and the
    /// Remove button is not rendered.
    /// </summary>
    [Parameter] public bool IsEditable { get; set; } = true;
    /// <summary>
    /// Message supplied by the parent, shown only when IsShowNPKError is true and the custom NPK
    /// block is visible.
    /// </summary>
    [Parameter] public string NPKError { get; set; } = string.Empty;
    /// <summary>
    /// Invoked with this card's model when Remove is clicked; removing it from any list is left to
    /// the parent.
    /// </summary>
    [Parameter] public Action<FertiliserFormModel> OnRemoveAction { get; set; }
    [Parameter] public bool IsShowNPKError { get; set; } = false;
    /// <summary>
    /// Shown in the title as is, while every element id uses Index - 1; for example, Index 1 gives
    /// the title "Fertiliser Application 1" and ids such as fertiliser_type_0_select.
    /// </summary>
    [Parameter] public int Index { get; set; }

    /// <summary>
    /// Value the date picker shows; it starts at today even when the model has no date, and the
    /// model stays empty until the user picks one.
    /// </summary>
    private DateTime? date = DateTime.Today;
    /// <summary>
    /// Display text for the inhibitor select: a non-positive id gives an empty string, and any
    /// other id is matched as text against each entry's Code. For example, 3 matches the entry
    /// whose Code is "3"; with no match the result is also empty.
    /// </summary>
    private Func<int, string> inhibitor = p =>
     {
         if (p <= 0) return string.Empty;
         return FertiliserSelect.FertiliserApplicationsInhibition.Where(c => c.Code == p.ToString()).FirstOrDefault()?.Content ?? string.Empty;
     };

    /// <summary>
    /// Runs once, so a later change to Fertiliser.application_date from the parent does not update
    /// the date field.
    /// </summary>
    protected override void OnInitialized()
    {
        if (!string.IsNullOrEmpty(Fertiliser.application_date))
        {
            // Convert.ToDateTime parses with the current culture; the yyyy-MM-dd text written by
            // OnApplicationDateChanged is the form this code produces.
            date = Convert.ToDateTime(Fertiliser.application_date);
        }
    }

    private void OnApplicationDateChanged(DateTime? value)
    {
        // A null value from the picker is ignored, so clearing the picker leaves both the field
        // and the stored model date unchanged.
        if (value.HasValue)
        {
            date = value;
            // Stores the date as a four-digit year, two-digit month and two-digit day joined by
            // hyphens; the time of day is dropped.
            Fertiliser.application_date = date.Value.ToString("yyyy-MM-dd");
        }
    }

    public void OnRemovedFertiliser()
    {
        // Hands the exact model instance back so the parent can find it by reference.
        OnRemoveAction.Invoke(Fertiliser);
    }

    /// <summary>
    /// The card has a header and a content area; the content is a MudGrid whose items come from
    /// BuildFields.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudCard>(0);
        builder.AddAttribute(1, "Square", true);
        builder.AddAttribute(2, "Class", "mt-3 custom-cart");
        builder.AddAttribute(3, "Elevation", 0);
        builder.AddAttribute(4, "ChildContent", (RenderFragment)(card =>
        {
            card.OpenComponent<MudCardHeader>(0);
            card.AddAttribute(1, "Class", "custom-cart-header spread-content center-content-vertical");
            card.AddAttribute(2, "ChildContent", (RenderFragment)BuildHeader);
            card.CloseComponent();
            card.OpenComponent<MudCardContent>(3);
            card.AddAttribute(4, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenComponent<MudGrid>(0);
                content.AddAttribute(1, "Class", "pa-3");
                content.AddAttribute(2, "ChildContent", (RenderFragment)BuildFields);
                content.CloseComponent();
            }));
            card.CloseComponent();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Header text and the Remove button; sequence 2 is unused, and the button's frames use 3 to 8
    /// whether or not it is rendered.
    /// </summary>
    private void BuildHeader(RenderTreeBuilder header)
    {
        header.OpenComponent<MudText>(0);
        header.AddAttribute(1, "Typo", Typo.h6);
        header.AddAttribute(2, "ChildContent", (RenderFragment)(text =>
        {
            text.AddContent(0, "Fertiliser Application ");
            text.AddContent(1, Index);
        }));
        header.CloseComponent();
        if (IsEditable)
        {
            header.OpenComponent<MudButton>(3);
            header.AddAttribute(4, "Class", "c-white");
            header.AddAttribute(5, "Variant", Variant.Text);
            header.AddAttribute(6, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OnRemovedFertiliser));
            header.AddAttribute(7, "StartIcon", RemoveIcon);
            header.AddAttribute(8, "ChildContent", (RenderFragment)(text => text.AddContent(0, "Remove")));
            header.CloseComponent();
        }
    }

    /// <summary>
    /// Fixed sequences 0 to 8 give each grid item a stable identity. The conditional NPK region
    /// sits at 5 with its own numbering inside, so the items after it keep their numbers when it
    /// appears or disappears.
    /// </summary>
    private void BuildFields(RenderTreeBuilder grid)
    {
        AddItem(grid, 0, 12, null, item =>
        {
            AddLabel(item, 0, "Type");
            // The type select stores the option's Content text, which is the value the NPK check
            // below compares against.
            AddStringSelect(item, 1, $"fertiliser_type_{Index - 1}_select", () => Fertiliser.type, "Choose type",
                Fertiliser.type, v => Fertiliser.type = v, FertiliserSelect.FertiliserApplicationsType, o => o.Content);
        });

        AddItem(grid, 1, 12, null, item =>
        {
            AddLabelWithHelp(item, 0, "Rate measure", "Enter the rate per unit area. If you apply a variable rate, take the average for the whole field in your assessment.");
            // Unlike the type select, the rate measure stores the option's Code rather than its
            // display text.
            AddStringSelect(item, 1, $"fertiliser_rate_measure_{Index - 1}_select", () => Fertiliser.rate_measure, "Choose measure rate",
                Fertiliser.rate_measure, v => Fertiliser.rate_measure = v, FertiliserSelect.FertiliserApplicationsRateMeasure, o => o.Code);
        });

        AddItem(grid, 2, 12, "pb-0", item => AddLabel(item, 0, "Amount applied"));

        AddItem(grid, 3, 6, "pt-0", item =>
        {
            // Amount is a double on application_rate; the For expression ties the field to that
            // property for form validation messages.
            item.OpenComponent<MudNumericField<double>>(0);
            item.AddAttribute(1, "zaldetor-id", $"fertiliser_application_rate_value_{Index - 1}_input");
            item.AddAttribute(2, "ReadOnly", !IsEditable);
            item.AddAttribute(3, "HideSpinButtons", true);
            item.AddAttribute(4, "Placeholder", "Enter application rate value");
            item.AddAttribute(5, "For", (Expression<Func<double>>)(() => Fertiliser.application_rate.Value));
            item.AddAttribute(6, "Variant", Variant.Text);
            item.AddAttribute(7, "Value", Fertiliser.application_rate.Value);
            item.AddAttribute(8, "ValueChanged", EventCallback.Factory.Create<double>(this, v => Fertiliser.application_rate.Value = v));
            item.CloseComponent();
        });

        AddItem(grid, 4, 6, "pt-0", item =>
            AddStringSelect(item, 0, $"fertiliser_application_rate_unit_{Index - 1}_select", () => Fertiliser.application_rate.Unit, "Choose application rate unit",
                Fertiliser.application_rate.Unit, v => Fertiliser.application_rate.Unit = v, FertiliserSelect.FertiliserApplicationsRateUnit, o => o.Content));

        // Exact, case-sensitive match on the stored type text; the custom NPK block renders only
        // for this one option.
        if (Fertiliser.type == "Compose your own NPK")
        {
            // The region restarts numbering, so the AddItem calls inside can use 1 to 16 without
            // clashing with the outer items 6 to 8.
            grid.OpenRegion(5);
            grid.OpenComponent<MudDivider>(0);
            grid.CloseComponent();

            AddItem(grid, 1, 12, null, item => AddLabel(item, 0, "Compose your own NPK based on the nutrient content of the product"));

            // The parent decides when the error applies; this card only displays NPKError.
            if (IsShowNPKError)
            {
                AddItem(grid, 2, 12, null, item =>
                {
                    item.OpenComponent<MudText>(0);
                    item.AddAttribute(1, "Class", "error-text");
                    item.AddAttribute(2, "Typo", Typo.subtitle1);
                    item.AddAttribute(3, "ChildContent", (RenderFragment)(text => text.AddContent(0, NPKError)));
                    item.CloseComponent();
                });
            }

            AddItem(grid, 3, 3, null, item => AddLabel(item, 0, "% N"));
            AddItem(grid, 4, 9, null, item => AddSlider(item, 0, $"fertiliser_custom_ingredients_n_total_percentage_{Index - 1}_slider",
                Fertiliser.custom_ingredients.n_total_percentage, v => Fertiliser.custom_ingredients.n_total_percentage = v));

            AddItem(grid, 5, 3, "pl-6", item => AddLabelWithHelp(item, 0, "% N (as ammonium-N)", NpkComponentsHelp));
            AddItem(grid, 6, 9, null, item => AddSlider(item, 0, $"fertiliser_custom_ingredients_n_ammonia_percentage_{Index - 1}_slider",
                Fertiliser.custom_ingredients.n_ammonia_percentage, v => Fertiliser.custom_ingredients.n_ammonia_percentage = v));

            AddItem(grid, 7, 3, "pl-6", item => AddLabelWithHelp(item, 0, "% N (as nitrate-N)", NpkComponentsHelp));
            AddItem(grid, 8, 9, null, item => AddSlider(item, 0, $"fertiliser_custom_ingredients_n_nitric_percentage_{Index - 1}_slider",
                Fertiliser.custom_ingredients.n_nitric_percentage, v => Fertiliser.custom_ingredients.n_nitric_percentage = v));

            AddItem(grid, 9, 3, "pl-6", item => AddLabelWithHelp(item, 0, "% N (as urea-N)", NpkComponentsHelp));
            AddItem(grid, 10, 9, null, item => AddSlider(item, 0, $"fertiliser_custom_ingredients_n_urea_percentage_{Index - 1}_slider",
                Fertiliser.custom_ingredients.n_urea_percentage, v => Fertiliser.custom_ingredients.n_urea_percentage = v));

            AddItem(grid, 11, 3, null, item => AddLabel(item, 0, "% P2O5 or % P"));
            AddItem(grid, 12, 6, null, item => AddSlider(item, 0, $"fertiliser_custom_ingredients_p2o5_percentage_{Index - 1}_slider",
                Fertiliser.custom_ingredients.p2o5_percentage, v => Fertiliser.custom_ingredients.p2o5_percentage = v));
            // Stores the chosen basis for the phosphorus percentage as an integer id; the display
            // text comes from the select items, not from ToStringFunc.
            AddItem(grid, 13, 3, null, item => AddIntSelect(item, 0, $"fertiliser_custom_ingredients_p2o5_percentage_type_id_{Index - 1}_select", null,
                () => Fertiliser.custom_ingredients.p2o5_percentage_type_id, "Choose method",
                Fertiliser.custom_ingredients.p2o5_percentage_type_id, v => Fertiliser.custom_ingredients.p2o5_percentage_type_id = v,
                options =>
                {
                    AddSelectItem(options, 0, 2, "phosphorous");
                    AddSelectItem(options, 1, 4, "P2O5");
                }));

            AddItem(grid, 14, 3, null, item => AddLabel(item, 0, "% K2O or % K"));
            AddItem(grid, 15, 6, null, item => AddSlider(item, 0, $"fertiliser_custom_ingredients_k2o_percentage_{Index - 1}_slider",
                Fertiliser.custom_ingredients.k2o_percentage, v => Fertiliser.custom_ingredients.k2o_percentage = v));
            // Same pattern as the phosphorus basis, with its own pair of ids.
            AddItem(grid, 16, 3, null, item => AddIntSelect(item, 0, $"fertiliser_custom_ingredients_k2o_percentage_type_id_{Index - 1}_select", null,
                () => Fertiliser.custom_ingredients.k2o_percentage_type_id, "Choose method",
                Fertiliser.custom_ingredients.k2o_percentage_type_id, v => Fertiliser.custom_ingredients.k2o_percentage_type_id = v,
                options =>
                {
                    AddSelectItem(options, 0, 3, "K");
                    AddSelectItem(options, 1, 5, "K2O");
                }));

            grid.OpenComponent<MudDivider>(17);
            grid.CloseComponent();
            grid.CloseRegion();
        }

        AddItem(grid, 6, 12, null, item =>
        {
            // The help text is passed to OpenDialog unchanged, including its CRLF line breaks.
            AddLabelWithHelp(item, 0, "Date of application", "This is optional for tropical or boreal regions.\r\n\r\nFor temperate regions this will be used in the calculation for N2O emission. Recording the date will make the results more accurate. Unknown can be selected but should be avoided if possible.");
            item.OpenComponent<MudDatePicker>(1);
            item.AddAttribute(2, "zaldetor-id", $"fertiliser_application_date_{Index - 1}_date");
            item.AddAttribute(3, "Margin", Margin.Normal);
            item.AddAttribute(4, "ReadOnly", !IsEditable);
            // Bound to the local date field rather than the model, so the picker keeps a DateTime
            // while the model holds text.
            item.AddAttribute(5, "Date", date);
            item.AddAttribute(6, "DateChanged", EventCallback.Factory.Create<DateTime?>(this, OnApplicationDateChanged));
            item.CloseComponent();
        });

        AddItem(grid, 7, 12, null, item =>
        {
            AddLabelWithHelp(item, 0, "Source region", "Choose the manufacturing region of the fertiliser you are applying. The year relates to when the emissions factor was updated.");
            item.OpenComponent<MudSelect<string>>(1);
            item.AddAttribute(2, "zaldetor-id", $"fertiliser_production_{Index - 1}_select");
            item.AddAttribute(3, "Variant", Variant.Text);
            item.AddAttribute(4, "For", (Expression<Func<string>>)(() => Fertiliser.production));
            item.AddAttribute(5, "Placeholder", "Choose source region");
            item.AddAttribute(6, "AnchorOrigin", Origin.BottomCenter);
            // Bound through Text and TextChanged, so the chosen option's Content is written to
            // Fertiliser.production.
            item.AddAttribute(7, "Text", Fertiliser.production);
            item.AddAttribute(8, "TextChanged", EventCallback.Factory.Create<string>(this, v => Fertiliser.production = v));
            item.AddAttribute(9, "ChildContent", (RenderFragment)(options =>
                AddOptions(options, FertiliserSelect.FertiliserApplicationsProduction, o => o.Content)));
            item.AddAttribute(10, "ReadOnly", !IsEditable);
            item.CloseComponent();
        });

        AddItem(grid, 8, 12, null, item =>
        {
            AddLabel(item, 0, "Emissions inhibitors");
            // The inhibitor is the only int select given a ToStringFunc, which maps the stored id
            // back to its label.
            AddIntSelect(item, 1, $"fertiliser_inhibition_id_{Index - 1}_select", inhibitor,
                () => Fertiliser.inhibition_id, "Choose inhibitor",
                Fertiliser.inhibition_id, v => Fertiliser.inhibition_id = v,
                options => AddOptions(options, FertiliserSelect.FertiliserApplicationsInhibition, o => int.Parse(o.Code)));
        });
    }

    /// <summary>
    /// lg is the column span out of the grid's twelve; a null cssClass leaves out the Class
    /// attribute entirely.
    /// </summary>
    private static void AddItem(RenderTreeBuilder builder, int sequence, int lg, string? cssClass, RenderFragment content)
    {
        // Each call gets its own region, so the caller's sequence picks the slot and the inner
        // numbering always starts at zero.
        builder.OpenRegion(sequence);
        builder.OpenComponent<MudItem>(0);
        builder.AddAttribute(1, "lg", lg);
        if (cssClass != null)
        {
            builder.AddAttribute(2, "Class", cssClass);
        }
        builder.AddAttribute(3, "ChildContent", content);
        builder.CloseComponent();
        builder.CloseRegion();
    }

    private static void AddLabel(RenderTreeBuilder builder, int sequence, string text)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<MudText>(0);
        builder.AddAttribute(1, "Typo", Typo.subtitle1);
        builder.AddAttribute(2, "ChildContent", (RenderFragment)(content => content.AddContent(0, text)));
        builder.CloseComponent();
        builder.CloseRegion();
    }

    /// <summary>
    /// Needs an instance, unlike AddLabel, because the link's callback is bound to this component
    /// and calls the inherited OpenDialog.
    /// </summary>
    private void AddLabelWithHelp(RenderTreeBuilder builder, int sequence, string text, string help)
    {
        builder.OpenRegion(sequence);
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "d-flex align-items-center");
        // A nested region inside the flex div, so the label's frames do not clash with the link
        // that follows.
        AddLabel(builder, 2, text);
        builder.OpenComponent<MudLink>(3);
        builder.AddAttribute(4, "Class", "ml-2");
        // The lambda captures help, so each info link opens the text for its own field.
        builder.AddAttribute(5, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OpenDialog(help)));
        builder.AddAttribute(6, "Underline", Underline.Always);
        builder.AddAttribute(7, "ChildContent", (RenderFragment)(link =>
        {
            link.OpenComponent<MudIcon>(0);
            link.AddAttribute(1, "Icon", InfoIcon);
            link.AddAttribute(2, "Color", Color.Primary);
            link.CloseComponent();
        }));
        builder.CloseComponent();
        builder.CloseElement();
        builder.CloseRegion();
    }

    /// <summary>
    /// field drives validation messages, value is the current selection, and setValue writes the
    /// chosen option back into the model. optionValue picks which SelectModel property becomes each
    /// item's value.
    /// </summary>
    private void AddStringSelect(RenderTreeBuilder builder, int sequence, string id, Expression<Func<string>> field, string placeholder,
        string value, Action<string> setValue, List<SelectModel> options, Func<SelectModel, string> optionValue)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<MudSelect<string>>(0);
        builder.AddAttribute(1, "zaldetor-id", id);
        builder.AddAttribute(2, "ReadOnly", !IsEditable);
        builder.AddAttribute(3, "Variant", Variant.Text);
        builder.AddAttribute(4, "For", field);
        builder.AddAttribute(5, "Placeholder", placeholder);
        builder.AddAttribute(6, "AnchorOrigin", Origin.BottomCenter);
        builder.AddAttribute(7, "Value", value);
        builder.AddAttribute(8, "ValueChanged", EventCallback.Factory.Create<string>(this, setValue));
        builder.AddAttribute(9, "ChildContent", (RenderFragment)(content => AddOptions(content, options, optionValue)));
        builder.CloseComponent();
        builder.CloseRegion();
    }

    /// <summary>
    /// Options are passed as a ready RenderFragment, so callers can list either fixed items or a
    /// data-driven list.
    /// </summary>
    private void AddIntSelect(RenderTreeBuilder builder, int sequence, string id, Func<int, string>? toStringFunc, Expression<Func<int>> field,
        string placeholder, int value, Action<int> setValue, RenderFragment options)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<MudSelect<int>>(0);
        builder.AddAttribute(1, "zaldetor-id", id);
        builder.AddAttribute(2, "ReadOnly", !IsEditable);
        // Without a function, no ToStringFunc attribute is set and MudSelect uses its own
        // formatting of the int.
        if (toStringFunc != null)
        {
            builder.AddAttribute(3, "ToStringFunc", toStringFunc);
        }
        builder.AddAttribute(4, "For", field);
        builder.AddAttribute(5, "Placeholder", placeholder);
        builder.AddAttribute(6, "Variant", Variant.Text);
        builder.AddAttribute(7, "AnchorOrigin", Origin.BottomCenter);
        builder.AddAttribute(8, "Value", value);
        builder.AddAttribute(9, "ValueChanged", EventCallback.Factory.Create<int>(this, setValue));
        builder.AddAttribute(10, "ChildContent", options);
        builder.CloseComponent();
        builder.CloseRegion();
    }

    /// <summary>
    /// Not wrapped in a region; every item reuses sequence 0, which is the usual pattern for frames
    /// emitted in a loop. Each item always shows option.Content, whatever optionValue returns as
    /// its value.
    /// </summary>
    private static void AddOptions<T>(RenderTreeBuilder builder, List<SelectModel> options, Func<SelectModel, T> optionValue)
    {
        foreach (var option in options)
        {
            builder.OpenComponent<MudSelectItem<T>>(0);
            // optionValue runs once per option at render time; for inhibitors it is int.Parse on
            // the Code.
            builder.AddAttribute(1, "Value", optionValue(option));
            builder.AddAttribute(2, "ChildContent", (RenderFragment)(content => content.AddContent(0, option.Content)));
            builder.CloseComponent();
        }
    }

    /// <summary>
    /// Fixed int items, used where the choices are hard-coded rather than read from
    /// FertiliserSelect.
    /// </summary>
    private static void AddSelectItem(RenderTreeBuilder builder, int sequence, int value, string text)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<MudSelectItem<int>>(0);
        builder.AddAttribute(1, "Value", value);
        builder.AddAttribute(2, "ChildContent", (RenderFragment)(content => content.AddContent(0, text)));
        builder.CloseComponent();
        builder.CloseRegion();
    }

    /// <summary>
    /// Integer percentages clamped to 0 to 100; editing is blocked with Disabled instead of
    /// ReadOnly.
    /// </summary>
    private void AddSlider(RenderTreeBuilder builder, int sequence, string id, int value, Action<int> setValue)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<MudSlider<int>>(0);
        builder.AddAttribute(1, "zaldetor-id", id);
        builder.AddAttribute(2, "Disabled", !IsEditable);
        builder.AddAttribute(3, "Min", 0);
        builder.AddAttribute(4, "Max", 100);
        builder.AddAttribute(5, "Color", Color.Primary);
        builder.AddAttribute(6, "Value", value);
        builder.AddAttribute(7, "ValueChanged", EventCallback.Factory.Create<int>(this, setValue));
        // The caption uses the value captured at render time. For example, 42 renders "Value:
        // 42%", and the re-render after ValueChanged refreshes it.
        builder.AddAttribute(8, "ChildContent", (RenderFragment)(content =>
        {
            content.AddContent(0, "Value: ");
            content.AddContent(1, value.ToString());
            content.AddContent(2, "%");
        }));
        builder.CloseComponent();
        builder.CloseRegion();
    }
}
