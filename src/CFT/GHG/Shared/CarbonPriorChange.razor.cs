/*
 * Renders one editable card for a single prior change entry by building the render tree in code: a
 * header with its number and an optional remove button, then five fields for year, allocation,
 * land use, tillage and carbon inputs. Year and allocation write straight into the bound
 * CarbonChange. Each of the three select fields keeps its chosen option code as a JSON string in a
 * private field. On selection, that JSON is deserialized, and its from/to pair is copied into the
 * matching land_use, tillage or inputs member of CarbonChange. IsEditable turns every control
 * read-only or disabled and hides the remove button, and each field label opens its help text
 * through the inherited OpenDialog.
 */
using Zaldetor.Model.CFT.Misc;
using Zaldetor.Web.UI.Commons.Client.CFT.Misc;
using Zaldetor.Web.UI.Commons.Client.Forms.Projects.PIN.Model;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;
using Newtonsoft.Json;

namespace Zaldetor.Web.UI.Commons.Client.CFT.GHG.Shared;

public class CarbonPriorChange : CommonDialogComponent
{
    /// <summary>
    /// SVG path markup handed to MudBlazor as icon strings; the remove button uses the first and
    /// the help link of every field label uses the second.
    /// </summary>
    private const string CloseIcon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M19 6.41L17.59 5 12 10.59 6.41 5 5 6.41 10.59 12 5 17.59 6.41 19 12 13.41 17.59 19 19 17.59 13.41 12z\"/>";
    private const string InfoIcon = "<path d=\"M0 0h24v24H0V0z\" fill=\"none\"/><path d=\"M11 7h2v2h-2zm0 4h2v6h-2zm1-9C6.48 2 2 6.48 2 12s4.48 10 10 10 10-4.48 10-10S17.52 2 12 2zm0 18c-4.41 0-8-3.59-8-8s3.59-8 8-8 8 3.59 8 8-3.59 8-8 8z\"/>";

    /// <summary>
    /// Help texts passed unchanged to OpenDialog when the info link beside the matching field label
    /// is clicked.
    /// </summary>
    private const string YearOfChangeHelp = "Please enter the year in which these management practice or land use changes occured.";
    private const string AllocationHelp = "Please enter a % proportion of your field that the changes apply to.\r\n\r\nA % land use change will always be applied to the newest state e.g. in your most recent change the % is that of the current land usage.\r\nIn the oldest change, the % applies to the most recent state of the change and the prior state will always be 100% of the field in the assessment.";
    private const string LandUseHelp = "Culivated: Represents area that has been converted from native conditions and continuously\r\nmanaged for predominantly annual crops over 50 yrs.\r\n\r\nPaddy: Long-term (> 20 year) annual cropping of wetlands (paddy rice). Can include double-cropping with non-flooded crops.\r\n\r\nPerennial: Long-term perennial tree crops such as fruit and nut trees, coffee and cacao.\r\n\r\nSet - aside: Represents temporary set aside of annually cropland (e.g., conservation reserves) or other idle cropland that has been revegetated with perennial grasses.\r\n\r\nNative: non-degraded, unimproved lands under native vegetation i.e. forest or grassland";
    private const string TillageHelp = "Full: Substantial soil disturbance with full inversion and/or frequent (within year) tillage operations. At planting time, little (e.g., <30%) of the surface is covered by residues.\r\n\r\nReduced: Primary and/or secondary tillage but with reduced soil disturbance (usually shallow\r\nand without full soil inversion). Normally leaves surface with >30% coverage by residues at planting.\r\n\r\nNo-till: Direct seeding without primary tillage, with only minimal soil disturbance in the\r\nseeding zone. Herbicides are typically used for weed control.";
    private const string CarbonInputsHelp = "Low: Low residue return occurs when there is removal of residues (via collection or\r\nburning), frequent bare-fallowing, production of crops yielding low residues (e.g.,\r\nvegetables, tobacco, cotton), no mineral fertilization or N-fixing crops.\r\n\r\nMedium: Representative for annual cropping with cereals where all crop residues are returned to the field. If residues are removed then supplemental organic matter (e.g., manure) is added. Also requires mineral fertilization or N-fixing crop in rotation.\r\n\r\nHigh without manure: Represents significantly greater crop residue inputs over medium C input cropping systems due to additional practices, such as production of high residue yielding crops, use of green manures, cover crops, improved vegetated fallows, irrigation, frequent use of perennial grasses in annual crop rotations, but without manure applied (see below).\r\n\r\nHigh with manure: Represents significantly higher C input over medium C input cropping systems due to an additional practice of regular addition of animal manure.\r\n\r\nSlurry is ‘high without manure’, but if the user is applying enough slurry and there’s a significant Carbon input, then they can change it to ‘high with manure’. See tech description (section 2.9) for more details";

    /// <summary>
    /// The entry this card edits; every field's change handler mutates this instance in place
    /// rather than replacing it.
    /// </summary>
    [Parameter]
    public CarbonChanges CarbonChange { get; set; } = new();
    /// <summary>
    /// Called with the bound CarbonChange when Remove is clicked, leaving the parent to drop the
    /// entry from its own collection.
    /// </summary>
    [Parameter]
    public required Action<CarbonChanges> OnRemoveAction { get; set; }
    /// <summary>
    /// Shown as the card title, so the parent decides the numbering.
    /// </summary>
    [Parameter]
    public int Index { get; set; }
    /// <summary>
    /// When false, the selects are ReadOnly, the slider is Disabled and no remove button is
    /// rendered.
    /// </summary>
    [Parameter]
    public bool IsEditable { get; set; } = true;
    /// <summary>
    /// Options for the year select; each Code must parse as an int, since it is turned into the
    /// item value with int.Parse during rendering.
    /// </summary>
    [Parameter]
    public List<SelectModel> YearOfChange { get; set; } = new List<SelectModel>();

    /// <summary>
    /// Currently selected option codes (JSON strings) for the three selects; they start empty and
    /// are set only by selections made in this component, not read back from CarbonChange.
    /// </summary>
    private string landUseChange { get; set; } = string.Empty;
    private string tillageChange { get; set; } = string.Empty;
    private string carbonChange { get; set; } = string.Empty;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Sequence numbers restart at 0 inside every RenderFragment lambda, because each child
        // content is its own frame scope.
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
                content.AddAttribute(2, "ChildContent", (RenderFragment)(grid =>
                {
                    // Sequences advance by 10 because BuildItem uses sequence, sequence+1 and
                    // sequence+2; for example, allocation takes 10, 11 and 12 and never touches
                    // the year item's 0 to 2.
                    BuildItem(grid, 0, BuildYearOfChange);
                    BuildItem(grid, 10, BuildAllocation);
                    BuildItem(grid, 20, BuildLandUse);
                    BuildItem(grid, 30, BuildTillage);
                    BuildItem(grid, 40, BuildCarbonInputs);
                }));
                content.CloseComponent();
            }));
            card.CloseComponent();
        }));
        builder.CloseComponent();
    }

    private void BuildHeader(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudText>(0);
        builder.AddAttribute(1, "Typo", Typo.h6);
        // Renders the Index parameter as the card heading, e.g. 2 for the second change.
        builder.AddAttribute(2, "ChildContent", (RenderFragment)(text => text.AddContent(0, Index)));
        builder.CloseComponent();
        if (IsEditable)
        {
            builder.OpenComponent<MudButton>(3);
            builder.AddAttribute(4, "Class", "c-white");
            builder.AddAttribute(5, "Variant", Variant.Text);
            builder.AddAttribute(6, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OnRemoveCarbonChanges));
            builder.AddAttribute(7, "StartIcon", CloseIcon);
            builder.AddAttribute(8, "ChildContent", (RenderFragment)(text => text.AddContent(0, "Remove")));
            builder.CloseComponent();
        }
    }

    /// <summary>
    /// Wraps one field builder in a full-width MudItem; its child content runs as a separate
    /// fragment, so the field builders can reuse low sequence numbers without clashing.
    /// </summary>
    private static void BuildItem(RenderTreeBuilder builder, int sequence, RenderFragment content)
    {
        builder.OpenComponent<MudItem>(sequence);
        builder.AddAttribute(sequence + 1, "lg", 12);
        builder.AddAttribute(sequence + 2, "ChildContent", content);
        builder.CloseComponent();
    }

    /// <summary>
    /// Emits the field caption and an info icon link; the label uses sequences 0 to 9, so each
    /// field builder starts its own control at 20.
    /// </summary>
    private void BuildFieldLabel(RenderTreeBuilder builder, string label, string help)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "d-flex align-items-center");
        builder.OpenComponent<MudText>(2);
        builder.AddAttribute(3, "Typo", Typo.subtitle1);
        builder.AddAttribute(4, "ChildContent", (RenderFragment)(text => text.AddContent(0, label)));
        builder.CloseComponent();
        builder.OpenComponent<MudLink>(5);
        builder.AddAttribute(6, "Class", "ml-2");
        // The help text is captured per field, so each link opens the dialog with its own
        // explanation.
        builder.AddAttribute(7, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => { OpenDialog(help); }));
        builder.AddAttribute(8, "Underline", Underline.Always);
        builder.AddAttribute(9, "ChildContent", (RenderFragment)(link =>
        {
            link.OpenComponent<MudIcon>(0);
            link.AddAttribute(1, "Icon", InfoIcon);
            link.AddAttribute(2, "Color", Color.Primary);
            link.CloseComponent();
        }));
        builder.CloseComponent();
        builder.CloseElement();
    }

    private void BuildYearOfChange(RenderTreeBuilder builder)
    {
        BuildFieldLabel(builder, "Year of change", YearOfChangeHelp);
        // Bound to year_of_change both ways: Value reads from the entry and ValueChanged writes
        // the picked year back to it.
        builder.OpenComponent<MudSelect<int>>(20);
        builder.AddAttribute(21, "ReadOnly", !IsEditable);
        // Uses the year formatter so an unset year of 0 shows as empty text instead of "0".
        builder.AddAttribute(22, "ToStringFunc", year);
        builder.AddAttribute(23, "Placeholder", "Enter year of change");
        builder.AddAttribute(24, "Variant", Variant.Text);
        builder.AddAttribute(25, "AnchorOrigin", Origin.BottomCenter);
        builder.AddAttribute(26, "Value", CarbonChange.year_of_change);
        builder.AddAttribute(27, "ValueChanged", EventCallback.Factory.Create<int>(this, value => CarbonChange.year_of_change = value));
        builder.AddAttribute(28, "ChildContent", (RenderFragment)(options =>
        {
            // Each option's int value comes from the parsed Code and its label from Content; a
            // non-numeric Code throws while the list renders.
            foreach (var item in YearOfChange)
            {
                options.OpenComponent<MudSelectItem<int>>(0);
                options.AddAttribute(1, "Value", int.Parse(item.Code));
                options.AddAttribute(2, "ChildContent", (RenderFragment)(text => text.AddContent(0, item.Content)));
                options.CloseComponent();
            }
        }));
        builder.CloseComponent();
    }

    private void BuildAllocation(RenderTreeBuilder builder)
    {
        BuildFieldLabel(builder, "Allocation", AllocationHelp);
        // Integer slider limited to 0 to 100, bound straight to allocation as a percentage of the
        // field.
        builder.OpenComponent<MudSlider<int>>(20);
        builder.AddAttribute(21, "Disabled", !IsEditable);
        builder.AddAttribute(22, "Min", 0);
        builder.AddAttribute(23, "Max", 100);
        builder.AddAttribute(24, "Color", Color.Primary);
        builder.AddAttribute(25, "Value", CarbonChange.allocation);
        builder.AddAttribute(26, "ValueChanged", EventCallback.Factory.Create<int>(this, value => CarbonChange.allocation = value));
        // Reads allocation again on every render, so dragging to 40 shows "Value: 40%".
        builder.AddAttribute(27, "ChildContent", (RenderFragment)(text =>
        {
            text.AddContent(0, "Value: ");
            text.AddContent(1, CarbonChange.allocation.ToString());
            text.AddContent(2, "%");
        }));
        builder.CloseComponent();
    }

    private void BuildLandUse(RenderTreeBuilder builder)
    {
        BuildFieldLabel(builder, "Land use", LandUseHelp);
        // Two callbacks cover selection: ValueChanged only stores the code locally, while
        // SelectedValuesChanged also pushes the decoded from/to values into the entry.
        builder.OpenComponent<MudSelect<string>>(20);
        builder.AddAttribute(21, "ReadOnly", !IsEditable);
        builder.AddAttribute(22, "SelectedValuesChanged", EventCallback.Factory.Create<IEnumerable<string>>(this, OnLandUseValueChanged));
        builder.AddAttribute(23, "Variant", Variant.Text);
        builder.AddAttribute(24, "Placeholder", "Choose land use");
        builder.AddAttribute(25, "AnchorOrigin", Origin.BottomCenter);
        builder.AddAttribute(26, "Value", landUseChange);
        builder.AddAttribute(27, "ValueChanged", EventCallback.Factory.Create<string>(this, value => landUseChange = value));
        // Option codes come from the shared land-use change list; each code is expected to be JSON
        // for a LandManagementCommon.
        builder.AddAttribute(28, "ChildContent", (RenderFragment)(options => BuildOptions(options, CarbonSelect.LandUseChange)));
        builder.CloseComponent();
    }

    private void BuildTillage(RenderTreeBuilder builder)
    {
        BuildFieldLabel(builder, "Tillage", TillageHelp);
        builder.OpenComponent<MudSelect<string>>(20);
        builder.AddAttribute(21, "ReadOnly", !IsEditable);
        builder.AddAttribute(22, "Placeholder", "Choose tillage");
        builder.AddAttribute(23, "SelectedValuesChanged", EventCallback.Factory.Create<IEnumerable<string>>(this, OnTillageValueChanged));
        builder.AddAttribute(24, "Variant", Variant.Text);
        builder.AddAttribute(25, "AnchorOrigin", Origin.BottomCenter);
        builder.AddAttribute(26, "Value", tillageChange);
        builder.AddAttribute(27, "ValueChanged", EventCallback.Factory.Create<string>(this, value => tillageChange = value));
        // Uses the tillage change list, decoded the same way as land use.
        builder.AddAttribute(28, "ChildContent", (RenderFragment)(options => BuildOptions(options, CarbonSelect.TillageChange)));
        builder.CloseComponent();
    }

    private void BuildCarbonInputs(RenderTreeBuilder builder)
    {
        BuildFieldLabel(builder, "Carbon inputs", CarbonInputsHelp);
        builder.OpenComponent<MudSelect<string>>(20);
        builder.AddAttribute(21, "ReadOnly", !IsEditable);
        builder.AddAttribute(22, "Placeholder", "Choose carbon input");
        builder.AddAttribute(23, "SelectedValuesChanged", EventCallback.Factory.Create<IEnumerable<string>>(this, OnCarbonValueChanged));
        builder.AddAttribute(24, "Variant", Variant.Text);
        builder.AddAttribute(25, "AnchorOrigin", Origin.BottomCenter);
        builder.AddAttribute(26, "Value", carbonChange);
        builder.AddAttribute(27, "ValueChanged", EventCallback.Factory.Create<string>(this, value => carbonChange = value));
        // The carbon inputs field draws its options from CarbonSelect.CoverChange, and its codes
        // must also deserialize to LandManagementCommon.
        builder.AddAttribute(28, "ChildContent", (RenderFragment)(options => BuildOptions(options, CarbonSelect.CoverChange)));
        builder.CloseComponent();
    }

    /// <summary>
    /// Maps each SelectModel to a string option: Code is the stored value and Content is the
    /// visible text.
    /// </summary>
    private static void BuildOptions(RenderTreeBuilder builder, List<SelectModel> items)
    {
        foreach (var item in items)
        {
            builder.OpenComponent<MudSelectItem<string>>(0);
            builder.AddAttribute(1, "Value", item.Code);
            builder.AddAttribute(2, "ChildContent", (RenderFragment)(text => text.AddContent(0, item.Content)));
            builder.CloseComponent();
        }
    }

    /// <summary>
    /// Public so the header's OnClick callback can call it; hands the bound instance itself, not a
    /// copy, to the parent.
    /// </summary>
    public void OnRemoveCarbonChanges()
    {
        OnRemoveAction(CarbonChange);
    }

    /// <summary>
    /// Takes the first selected code or empty if nothing is selected, decodes it and overwrites
    /// land_use.from and land_use.to; land_use must already be non-null on CarbonChange.
    /// </summary>
    private void OnLandUseValueChanged(IEnumerable<string> value)
    {
        landUseChange = value.FirstOrDefault() ?? string.Empty;
        var landUse = GetDeserializeObject(landUseChange);
        CarbonChange.land_use.from = landUse.from;
        CarbonChange.land_use.to = landUse.to;
    }

    /// <summary>
    /// Same flow as the land-use handler, writing into the tillage member instead.
    /// </summary>
    private void OnTillageValueChanged(IEnumerable<string> value)
    {
        tillageChange = value.FirstOrDefault() ?? string.Empty;
        var landUse = GetDeserializeObject(tillageChange);
        CarbonChange.tillage.from = landUse.from;
        CarbonChange.tillage.to = landUse.to;
    }

    /// <summary>
    /// Same flow again, writing into the inputs member; the local variable name does not affect
    /// which member is set.
    /// </summary>
    private void OnCarbonValueChanged(IEnumerable<string> value)
    {
        carbonChange = value.FirstOrDefault() ?? string.Empty;
        var landUse = GetDeserializeObject(carbonChange);
        CarbonChange.inputs.from = landUse.from;
        CarbonChange.inputs.to = landUse.to;
    }

    /// <summary>
    /// A null result from JsonConvert falls back to a new LandManagementCommon, so the handlers
    /// then copy its default from/to values; malformed JSON is not caught here and propagates out
    /// of the handler.
    /// </summary>
    private LandManagementCommon GetDeserializeObject(string value)
    {
        return JsonConvert.DeserializeObject<LandManagementCommon>(value) ?? new LandManagementCommon();
    }

    /// <summary>
    /// Display formatter for the year select: any value of 0 or below, such as the unset default,
    /// becomes empty so the placeholder shows, while 2015 becomes "2015".
    /// </summary>
    private Func<int, string> year = p =>
    {
        if (p <= 0)
            return string.Empty;
        return p.ToString();
    };
}
