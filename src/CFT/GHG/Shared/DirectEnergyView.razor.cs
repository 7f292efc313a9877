/*
 * Renders one direct-energy entry as a MudBlazor card, building the render tree by hand instead of
 * from markup. The header shows "Energy Usage" with Index and, when editable, a Remove button that
 * hands the model to OnRemoveAction. The body is a grid of fields whose ValueChanged callbacks
 * write straight into the shared DirectEnergy model, so the parent sees edits through that same
 * object. Choosing a source swaps the EnergyUsageUnit list that the unit select reads on the next
 * render. GHGType decides the caption wording and whether the category field appears, and
 * IsEditable makes every input read-only and hides removal.
 */
using System.Linq.Expressions;
using Zaldetor.Web.UI.Commons.Client.CFT.Misc;
using Zaldetor.Web.UI.Commons.Client.CFT.Models.Misc;
using Zaldetor.Web.UI.Commons.Client.Forms.Projects.PIN.Model;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;

namespace Zaldetor.Web.UI.Commons.Client.CFT.GHG.Shared;

/// <summary>
/// Inherits CommonDialogComponent for OpenDialog, which RenderCaptionWithInfo calls from each help
/// link.
/// </summary>
public class DirectEnergyView : CommonDialogComponent
{
    /// <summary>
    /// SVG path markup handed to MudBlazor as icon strings: RemoveIcon becomes the Remove button's
    /// StartIcon and InfoIcon is drawn inside every help link.
    /// </summary>
    private const string RemoveIcon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M19 6.41L17.59 5 12 10.59 6.41 5 5 6.41 10.59 12 5 17.59 6.41 19 12 13.41 17.59 19 19 17.59 13.41 12z\"/>";
    private const string InfoIcon = "<path d=\"M0 0h24v24H0V0z\" fill=\"none\"/><path d=\"M11 7h2v2h-2zm0 4h2v6h-2zm1-9C6.48 2 2 6.48 2 12s4.48 10 10 10 10-4.48 10-10S17.52 2 12 2zm0 18c-4.41 0-8-3.59-8-8s3.59-8 8-8 8 3.59 8 8-3.59 8-8 8z\"/>";

    /// <summary>
    /// Chooses the field set: the default value, Rice and Potato get the longer "Energy ..."
    /// captions, and Beef and Dairy get no category field.
    /// </summary>
    [Parameter]
    public GHGEnums GHGType { get; set; }
    /// <summary>
    /// Called with DirectEnergy when Remove is clicked. It is initialised to null!, so a parent
    /// that lets the card be editable must supply it or the click fails with a
    /// NullReferenceException.
    /// </summary>
    [Parameter]
    public Action<DirectEnergyFormModel> OnRemoveAction { get; set; } = null!;
    /// <summary>
    /// Edited in place by every field callback. The parent's instance is the one changed, and no
    /// change event is raised.
    /// </summary>
    [Parameter]
    public DirectEnergyFormModel DirectEnergy { get; set; } = new DirectEnergyFormModel();
    /// <summary>
    /// Shown as-is in the title and reduced by one in every zaldetor-id, so Index 1 titles the card
    /// "Energy Usage 1" and yields ids such as direct_energy_source_0_select.
    /// </summary>
    [Parameter]
    public int Index { get; set; }
    /// <summary>
    /// False makes each input ReadOnly, turns off the label's clear button and leaves out the
    /// Remove button.
    /// </summary>
    [Parameter]
    public bool IsEditable { get; set; } = true;

    /// <summary>
    /// ToStringFunc for the category select. It turns the stored int back into text by finding the
    /// DirectEnergyCategory entry whose Code equals p.ToString(). For example, 3 matches Code "3"
    /// and shows its Content, while 0, negatives or an unmatched code give an empty string.
    /// </summary>
    private Func<int, string> category = (int p) => p > 0 ? EnergySelect.DirectEnergyCategory.Where(c => c.Code == p.ToString())?.FirstOrDefault()?.Content ?? string.Empty : string.Empty;
    /// <summary>
    /// Option list for the unit select. It starts as DirectEnergyUsageUnit2, the same list as the
    /// switch's fallback, and only OnSourceValueChanged replaces it.
    /// </summary>
    private List<SelectModel> EnergyUsageUnit = EnergySelect.DirectEnergyUsageUnit2;

    protected override void OnParametersSet()
    {
        base.OnParametersSet();
        OnSourceValueChanged(DirectEnergy.source);
    }
    /// <summary>
    /// Handler for the Remove button. It passes the whole model, so the parent can find and drop
    /// that entry.
    /// </summary>
    public void OnRemovedDirectEnergy()
    {
        OnRemoveAction(DirectEnergy);
    }

    /// <summary>
    /// Stores the chosen source, then picks the unit list by exact, case-sensitive match on the
    /// source text. For example, "propane" selects DirectEnergyUsageUnitWater, "electricity (grid)"
    /// selects DirectEnergyUsageUnit, and any text not listed falls back to DirectEnergyUsageUnit2.
    /// DirectEnergy.usage.Unit is left untouched, so it can still hold a unit from the previous
    /// list.
    /// </summary>
    private void OnSourceValueChanged(string value)
    {
        DirectEnergy.source = value;
        EnergyUsageUnit = value switch
        {
            "petrol (average biofuel blend)" or
            "diesel (average biofuel blend)" or
            "diesel (100% mineral diesel)" or
            "petrol (100% mineral petrol)" or
            "bioethanol" or
            "biodiesel ME" or
            "biodiesel HVO" or
            "propane" or
            "oil (by volume)" or
            "gas (by volume)"   => EnergySelect.DirectEnergyUsageUnitWater, 
            "gas (by energy)" or
            "oil (by energy)" or
            "coal (by energy)" or
            "electricity (grid)" or
            "electricity (wind)" or
            "electricity (hydroelectric)" or
            "electricity (photo-voltaic)" or
            "CHP onsite (natural gas)" or
            "CHP onsite (biogas)" or
            "CHP import (biogas)" or
            "CHP export - electricity (natural gas)" or
            "CHP import - electricity (natural gas)" or
            "CHP export - heat (natural gas)" or
            "CHP import - heat (natural gas)" or
            "CHP export - (biogas)" => EnergySelect.DirectEnergyUsageUnit,
            "wood pellets" or
            "fuel wood" or
            "gas (by weight)" or
            "coal (by weight)" => EnergySelect.DirectEnergyUsageUnit3,
            _ => EnergySelect.DirectEnergyUsageUnit2
        };
    }

    /// <summary>
    /// Builds the card shell: the header content comes from RenderHeader and the body grid from
    /// RenderFields. Sequence numbers are fixed literals so that Blazor's diff can match frames
    /// between renders, and each nested RenderFragment numbers its own frames.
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
            card.AddAttribute(7, "ChildContent", (RenderFragment)RenderHeader);
            card.CloseComponent();
            card.OpenComponent<MudCardContent>(21);
            card.AddAttribute(22, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenComponent<MudGrid>(23);
                content.AddAttribute(24, "Class", "pa-3");
                content.AddAttribute(25, "ChildContent", (RenderFragment)RenderFields);
                content.CloseComponent();
            }));
            card.CloseComponent();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Draws the title text followed by the Index number. The Remove button is added only while
    /// IsEditable is true.
    /// </summary>
    private void RenderHeader(RenderTreeBuilder header)
    {
        header.OpenComponent<MudText>(8);
        header.AddAttribute(9, "Typo", Typo.h6);
        header.AddAttribute(10, "ChildContent", (RenderFragment)(title =>
        {
            title.AddContent(11, "Energy Usage ");
            title.AddContent(12, Index);
        }));
        header.CloseComponent();
        if (IsEditable)
        {
            header.OpenComponent<MudButton>(13);
            header.AddAttribute(14, "Class", "c-white");
            header.AddAttribute(15, "Variant", Variant.Text);
            // EventCallback.Factory with this as receiver makes the component re-render after
            // OnRemovedDirectEnergy runs.
            header.AddAttribute(16, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OnRemovedDirectEnergy));
            header.AddAttribute(17, "StartIcon", RemoveIcon);
            header.AddAttribute(18, "ChildContent", (RenderFragment)(text => text.AddContent(19, "Remove")));
            header.CloseComponent();
        }
    }

    /// <summary>
    /// Lays out the fields in a fixed order: source, usage caption, usage value and unit side by
    /// side (lg 6 each), label, optional category, and notes. Every input reads from DirectEnergy
    /// and writes back to it.
    /// </summary>
    private void RenderFields(RenderTreeBuilder grid)
    {
        string SourceText = "Source";
        string UsedText = "Usage";
        // default is the enum's zero value, so an unset GHGType gets the same captions as Rice and
        // Potato.
        if (GHGType == default || GHGType == GHGEnums.Rice || GHGType == GHGEnums.Potato)
        {
            SourceText = "Energy Source";
            UsedText = "Energy Usage";
        }

        grid.OpenComponent<MudItem>(26);
        grid.AddAttribute(27, "lg", 12);
        grid.AddAttribute(28, "ChildContent", (RenderFragment)(item =>
        {
            item.OpenComponent<MudText>(29);
            item.AddAttribute(30, "Typo", Typo.subtitle1);
            item.AddAttribute(31, "ChildContent", (RenderFragment)(text => text.AddContent(32, SourceText)));
            item.CloseComponent();
            // The source options come from EnergySelect.DirectEnergyFactor, and each option's
            // value is its Content text. The stored source is therefore the display text, which
            // must equal the strings in OnSourceValueChanged's switch for the unit list to change.
            item.OpenComponent<MudSelect<string>>(34);
            item.AddAttribute(35, "zaldetor-id", $"direct_energy_source_{Index - 1}_select");
            item.AddAttribute(36, "ReadOnly", !IsEditable);
            item.AddAttribute(37, "Value", DirectEnergy.source);
            item.AddAttribute(38, "Variant", Variant.Text);
            item.AddAttribute(39, "For", (Expression<Func<string>>)(() => DirectEnergy.source));
            // Source changes go through OnSourceValueChanged instead of a plain assignment, so the
            // unit list is swapped in the same event and shows on the re-render that follows it.
            item.AddAttribute(40, "ValueChanged", EventCallback.Factory.Create<string>(this, (string s) => OnSourceValueChanged(s)));
            item.AddAttribute(41, "Placeholder", "Choose source");
            item.AddAttribute(42, "AnchorOrigin", Origin.BottomCenter);
            item.AddAttribute(43, "ChildContent", (RenderFragment)(options =>
            {
                foreach (var source in EnergySelect.DirectEnergyFactor)
                {
                    options.OpenComponent<MudSelectItem<string>>(44);
                    options.AddAttribute(45, "Value", source.Content);
                    options.AddAttribute(46, "ChildContent", (RenderFragment)(text => text.AddContent(47, source.Content)));
                    options.CloseComponent();
                }
            }));
            item.CloseComponent();
        }));
        grid.CloseComponent();

        grid.OpenComponent<MudItem>(48);
        grid.AddAttribute(49, "lg", 12);
        grid.AddAttribute(50, "Class", "pb-0");
        grid.AddAttribute(51, "ChildContent", (RenderFragment)(item =>
            RenderCaptionWithInfo(item, UsedText, "Data is for energy use over the entire field NOT per hectare (or per acre).")));
        grid.CloseComponent();

        grid.OpenComponent<MudItem>(68);
        grid.AddAttribute(69, "lg", 6);
        grid.AddAttribute(70, "Class", "pt-0");
        grid.AddAttribute(71, "ChildContent", (RenderFragment)(item =>
        {
            // Numeric usage amount, with Min and Max handed to MudNumericField as 0 and 100000.
            // The For expression points validation at DirectEnergy.usage.Value.
            item.OpenComponent<MudNumericField<double>>(72);
            item.AddAttribute(73, "zaldetor-id", $"direct_energy_usage_value_{Index - 1}_input");
            item.AddAttribute(74, "Min", 0d);
            item.AddAttribute(75, "Max", 100000d);
            item.AddAttribute(76, "ReadOnly", !IsEditable);
            item.AddAttribute(77, "HideSpinButtons", true);
            item.AddAttribute(78, "Placeholder", "Enter usage value");
            item.AddAttribute(79, "For", (Expression<Func<double>>)(() => DirectEnergy.usage.Value));
            item.AddAttribute(80, "Variant", Variant.Text);
            item.AddAttribute(81, "Value", DirectEnergy.usage.Value);
            item.AddAttribute(82, "ValueChanged", EventCallback.Factory.Create<double>(this, (double value) => { DirectEnergy.usage.Value = value; }));
            item.CloseComponent();
        }));
        grid.CloseComponent();

        grid.OpenComponent<MudItem>(84);
        grid.AddAttribute(85, "lg", 6);
        grid.AddAttribute(86, "Class", "pt-0");
        grid.AddAttribute(87, "ChildContent", (RenderFragment)(item =>
        {
            // The unit options are read from EnergyUsageUnit at render time, so they follow the
            // most recent source choice made in this card.
            item.OpenComponent<MudSelect<string>>(88);
            item.AddAttribute(89, "zaldetor-id", $"direct_energy_usage_unit_{Index - 1}_select");
            item.AddAttribute(90, "ReadOnly", !IsEditable);
            item.AddAttribute(91, "Variant", Variant.Text);
            item.AddAttribute(92, "For", (Expression<Func<string>>)(() => DirectEnergy.usage.Unit));
            item.AddAttribute(93, "Placeholder", "Choose usage unit");
            item.AddAttribute(94, "AnchorOrigin", Origin.BottomCenter);
            item.AddAttribute(95, "Value", DirectEnergy.usage.Unit);
            item.AddAttribute(96, "ValueChanged", EventCallback.Factory.Create<string>(this, (string value) => { DirectEnergy.usage.Unit = value; }));
            item.AddAttribute(97, "ChildContent", (RenderFragment)(options =>
            {
                foreach (var unit in EnergyUsageUnit)
                {
                    options.OpenComponent<MudSelectItem<string>>(98);
                    options.AddAttribute(99, "Value", unit.Content);
                    options.AddAttribute(100, "ChildContent", (RenderFragment)(text => text.AddContent(101, unit.Content)));
                    options.CloseComponent();
                }
            }));
            item.CloseComponent();
        }));
        grid.CloseComponent();

        grid.OpenComponent<MudItem>(102);
        grid.AddAttribute(103, "lg", 12);
        grid.AddAttribute(104, "ChildContent", (RenderFragment)(item =>
        {
            item.OpenComponent<MudText>(105);
            item.AddAttribute(106, "Typo", Typo.subtitle1);
            item.AddAttribute(107, "ChildContent", (RenderFragment)(text => text.AddContent(108, "Label")));
            item.CloseComponent();
            item.OpenComponent<MudTextField<string>>(110);
            item.AddAttribute(111, "ReadOnly", !IsEditable);
            item.AddAttribute(112, "Clearable", IsEditable);
            item.AddAttribute(113, "Placeholder", "Enter label");
            item.AddAttribute(114, "Variant", Variant.Text);
            item.AddAttribute(115, "Value", DirectEnergy.label);
            item.AddAttribute(116, "ValueChanged", EventCallback.Factory.Create<string>(this, (string value) => { DirectEnergy.label = value; }));
            item.CloseComponent();
        }));
        grid.CloseComponent();

        // The category field is rendered for every GHGType except Beef and Dairy, and for those
        // types DirectEnergy.category is never set here.
        if (GHGType != GHGEnums.Beef && GHGType != GHGEnums.Dairy)
        {
            grid.OpenComponent<MudItem>(117);
            grid.AddAttribute(118, "lg", 12);
            grid.AddAttribute(119, "ChildContent", (RenderFragment)(item =>
            {
                // The help text carries a "\r\n" break between its two sentences before it is
                // passed to OpenDialog.
                RenderCaptionWithInfo(item, "Category", "Select whether this refers to energy used for field operations, or for processing.\r\nIf you do not have actual data for fuel used for all of your field operations, then you can add them as individual estimates in each of the sections below.");
                item.OpenComponent<MudSelect<int>>(136);
                item.AddAttribute(137, "zaldetor-id", $"direct_energy_category_{Index - 1}_select");
                item.AddAttribute(138, "ReadOnly", !IsEditable);
                item.AddAttribute(139, "Placeholder", "Choose category");
                item.AddAttribute(140, "ToStringFunc", category);
                item.AddAttribute(141, "Variant", Variant.Text);
                item.AddAttribute(142, "AnchorOrigin", Origin.BottomCenter);
                item.AddAttribute(143, "Value", DirectEnergy.category);
                item.AddAttribute(144, "ValueChanged", EventCallback.Factory.Create<int>(this, (int value) => { DirectEnergy.category = value; }));
                item.AddAttribute(145, "ChildContent", (RenderFragment)(options =>
                {
                    foreach (var energyCategory in EnergySelect.DirectEnergyCategory)
                    {
                        options.OpenComponent<MudSelectItem<int>>(146);
                        // Category codes are stored as strings but the select works in ints, so
                        // each Code is parsed here. A Code that is not an integer string throws
                        // FormatException during rendering.
                        options.AddAttribute(147, "Value", int.Parse(energyCategory.Code));
                        options.AddAttribute(148, "ChildContent", (RenderFragment)(text => text.AddContent(149, energyCategory.Content)));
                        options.CloseComponent();
                    }
                }));
                item.CloseComponent();
            }));
            grid.CloseComponent();
        }

        grid.OpenComponent<MudItem>(150);
        grid.AddAttribute(151, "lg", 12);
        grid.AddAttribute(152, "ChildContent", (RenderFragment)(item =>
        {
            item.OpenComponent<MudText>(153);
            item.AddAttribute(154, "Typo", Typo.subtitle1);
            item.AddAttribute(155, "ChildContent", (RenderFragment)(text => text.AddContent(156, "Notes")));
            item.CloseComponent();
            // Two-line notes box bound to DirectEnergy.notes. Unlike the label, it has no clear
            // button.
            item.OpenComponent<MudTextField<string>>(158);
            item.AddAttribute(159, "zaldetor-id", $"direct_energy_notes_{Index - 1}_input");
            item.AddAttribute(160, "Lines", 2);
            item.AddAttribute(161, "ReadOnly", !IsEditable);
            item.AddAttribute(162, "Placeholder", "Enter notes");
            item.AddAttribute(163, "For", (Expression<Func<string>>)(() => DirectEnergy.notes));
            item.AddAttribute(164, "Variant", Variant.Text);
            item.AddAttribute(165, "Value", DirectEnergy.notes);
            item.AddAttribute(166, "ValueChanged", EventCallback.Factory.Create<string>(this, (string value) => { DirectEnergy.notes = value; }));
            item.CloseComponent();
        }));
        grid.CloseComponent();
    }

    /// <summary>
    /// Draws a subtitle caption with an info icon link beside it, and clicking the link passes info
    /// to OpenDialog. It is called inside other RenderFragments, each with its own sequence space,
    /// which is why its numbering restarts at 0.
    /// </summary>
    private void RenderCaptionWithInfo(RenderTreeBuilder builder, string caption, string info)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "d-flex align-items-center");
        builder.OpenComponent<MudText>(2);
        builder.AddAttribute(3, "Typo", Typo.subtitle1);
        builder.AddAttribute(4, "ChildContent", (RenderFragment)(text => text.AddContent(5, caption)));
        builder.CloseComponent();
        builder.OpenComponent<MudLink>(6);
        builder.AddAttribute(7, "Class", "ml-2");
        builder.AddAttribute(8, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => { OpenDialog(info); }));
        builder.AddAttribute(9, "Underline", Underline.Always);
        builder.AddAttribute(10, "ChildContent", (RenderFragment)(link =>
        {
            link.OpenComponent<MudIcon>(11);
            link.AddAttribute(12, "Icon", InfoIcon);
            link.AddAttribute(13, "Color", Color.Primary);
            link.CloseComponent();
        }));
        builder.CloseComponent();
        builder.CloseElement();
    }
}
