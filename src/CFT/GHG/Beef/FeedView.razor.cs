/*
 * Renders one feed-component card of a beef feed form as a hand-built Blazor render tree, and
 * binds every input directly to the FeedComponents model supplied by the parent. BuildRenderTree
 * lays out a card whose grid changes with two switches. IsAverageFeed swaps the animal category,
 * days and dry-matter inputs for a percentage field and slider. The private ComposeOwnFeed flag
 * adds a base-feed picker and three custom nutrient rows. Choosing a feed or a base feed runs
 * UpdateFeedRegion, which narrows the region dropdown held in feedRegion to the regions listed for
 * that feed. The static Add* helpers wrap each fragment in its own region, so sequence numbers
 * stay fixed however many items are shown.
 */
using Zaldetor.Web.UI.Commons.Client.CFT.Misc;
using Zaldetor.Web.UI.Commons.Client.CFT.Models.Beefs;
using Zaldetor.Web.UI.Commons.Client.Forms.Projects.PIN.Model;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace Zaldetor.Web.UI.Commons.Client.CFT.GHG.Beef
{
    public class FeedView : Shared.CommonDialogComponent
    {
        /// <summary>
        /// Paired with CenteredStyle on grid items so that labels and inputs sharing a row line up
        /// on their vertical centre.
        /// </summary>
        private const string CenteredClass = "d-flex";
        private const string CenteredStyle = "align-items: center !important;";
        /// <summary>
        /// SVG path markup handed to MudBlazor as icon content; CloseIcon decorates the Remove
        /// button and InfoIcon the dry-matter help link.
        /// </summary>
        private const string CloseIcon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M19 6.41L17.59 5 12 10.59 6.41 5 5 6.41 10.59 12 5 17.59 6.41 19 12 13.41 17.59 19 19 17.59 13.41 12z\"/>";
        private const string InfoIcon = "<path d=\"M0 0h24v24H0V0z\" fill=\"none\"/><path d=\"M11 7h2v2h-2zm0 4h2v6h-2zm1-9C6.48 2 2 6.48 2 12s4.48 10 10 10 10-4.48 10-10S17.52 2 12 2zm0 18c-4.41 0-8-3.59-8-8s3.59-8 8-8 8 3.59 8 8-3.59 8-8 8z\"/>";

        /// <summary>
        /// Integer copy of FeedComponents.percentage, which the model stores as a string. The
        /// percentage field and slider bind to this, and OnPercentageChange writes both copies
        /// together.
        /// </summary>
        private int percentage;
        /// <summary>
        /// Called by OnRemoveFeed with this card's model. It is invoked without a null check, so a
        /// parent that renders the card editable must supply it.
        /// </summary>
        [Parameter]
        public Action<FeedComponentFormModel> OnRemoveAction { get; set; }

        /// <summary>
        /// Model edited in place: every ValueChanged and TextChanged handler writes straight into
        /// this object, so the parent sees the changes through its own reference without a change
        /// callback.
        /// </summary>
        [Parameter]
        public FeedComponentFormModel FeedComponents { get; set; } = new FeedComponentFormModel();

        /// <summary>
        /// Shown in the header as given and used as Index - 1 in every zaldetor-id attribute, so
        /// Index 1 yields ids such as feed_components_item_0_select.
        /// </summary>
        [Parameter]
        public int Index { get; set; }

        /// <summary>
        /// When true, the card drops the animal category, compose-your-own, days and dry-matter
        /// inputs, shows a percentage instead, and hides the roughage with code "1" from the feed
        /// list.
        /// </summary>
        [Parameter]
        public bool IsAverageFeed { get; set; }


        /// <summary>
        /// When false, all inputs render read-only, sliders render disabled, and the Remove button
        /// is not rendered at all.
        /// </summary>
        [Parameter]
        public bool IsEditable { get; set; } = true;

        /// <summary>
        /// Options for the animal category select; their Content strings become the stored
        /// herd_section values.
        /// </summary>
        [Parameter]
        public List<SelectModel> AnimalCategory { get; set; } = new List<SelectModel>();

        /// <summary>
        /// Options for the Region select. It starts as the full FeedSelect.FeedRegion list and is
        /// replaced by a filtered copy each time UpdateFeedRegion runs a matching branch.
        /// </summary>
        List<SelectModel> feedRegion = FeedSelect.FeedRegion;



        /// <summary>
        /// Rebuilds UI state that lives outside the model. A null or empty percentage leaves
        /// percentage at 0; a non-numeric string makes Convert.ToInt32 throw. A saved
        /// compose-your-own item turns the custom rows back on. For any other saved item,
        /// feedRegion keeps the full list until the user picks a feed again.
        /// </summary>
        protected override void OnInitialized()
        {
            if (!string.IsNullOrEmpty(FeedComponents.percentage))
            {
                percentage = Convert.ToInt32(FeedComponents.percentage);
            }
            if (FeedComponents.item == "Compose your own feed")
            {
                ComposeOwnFeed = true;
                // Replays the saved base feed through its change handler, which reassigns the same
                // value and then filters regions by the matching option's Content.
                OnBaseFeedComponentValueChanged(FeedComponents.item_customised);
            }
        }

        /// <summary>
        /// Builds MudCard, then a header, then MudCardContent holding a MudGrid. Each nested
        /// RenderFragment lambda receives its own builder, so its sequence numbers are counted
        /// separately from the outer ones.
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
                card.OpenComponent<MudCardContent>(8);
                card.AddAttribute(9, "ChildContent", (RenderFragment)(content =>
                {
                    content.OpenComponent<MudGrid>(10);
                    content.AddAttribute(11, "Class", "pa-3");
                    content.AddAttribute(12, "ChildContent", (RenderFragment)RenderGrid);
                    content.CloseComponent();
                }));
                card.CloseComponent();
            }));
            builder.CloseComponent();
        }

        private void RenderHeader(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MudText>(0);
            builder.AddAttribute(1, "Typo", Typo.h6);
            builder.AddAttribute(2, "ChildContent", (RenderFragment)(title =>
            {
                title.AddContent(0, "Feed Component ");
                title.AddContent(1, Index);
            }));
            builder.CloseComponent();
            // The Remove button exists only in editable mode; clicking it goes through
            // OnRemoveFeed to the parent's OnRemoveAction.
            if (IsEditable)
            {
                builder.OpenComponent<MudButton>(3);
                builder.AddAttribute(4, "Class", "c-white");
                builder.AddAttribute(5, "Variant", Variant.Text);
                builder.AddAttribute(6, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OnRemoveFeed));
                builder.AddAttribute(7, "StartIcon", CloseIcon);
                builder.AddAttribute(8, "ChildContent", (RenderFragment)(text => text.AddContent(0, "Remove")));
                builder.CloseComponent();
            }
        }

        /// <summary>
        /// Every grid item gets a fixed sequence number from 0 to 14, whatever mode is active, so
        /// Blazor's diff can match items across renders when ComposeOwnFeed or IsAverageFeed
        /// changes which items appear. Example: with IsAverageFeed true and ComposeOwnFeed false,
        /// the rendered sequences are 1, 7, 12, 13 and 14.
        /// </summary>
        private void RenderGrid(RenderTreeBuilder builder)
        {
            if (!IsAverageFeed)
            {
                AddGridItem(builder, 0, 12, RenderAnimalCategory);
            }
            AddGridItem(builder, 1, 12, RenderFeedComponent);
            if (ComposeOwnFeed)
            {
                // Compose-your-own rows: a note, a base feed picked by code, and three nutrient
                // rows, each rendered by RenderCustomValue under its own outer sequence 4, 5 or 6.
                AddGridItem(builder, 2, 12, b => AddLabel(b, 0, "Compose your own feed based on the carbon intensity and nutrient content of the constituents.", "mt-2 mb-1"));
                AddGridItem(builder, 3, 12, RenderBaseFeedComponent);
                // Each lambda is passed twice: once as an expression for the For validation target
                // and once as a plain getter. The last argument sets the slider's upper end: 1000
                // here and for protein content, and 100 for the second row.
                RenderCustomValue(builder, 4, FeedComponents.custom_dry_matter_content.Field,
                    () => FeedComponents.custom_dry_matter_content.Value,
                    () => FeedComponents.custom_dry_matter_content.Value,
                    value => FeedComponents.custom_dry_matter_content.Value = value,
                    () => FeedComponents.custom_dry_matter_content.Unit,
                    () => FeedComponents.custom_dry_matter_content.Unit,
                    value => FeedComponents.custom_dry_matter_content.Unit = value,
                    FeedSelect.CustomDryMatterUnit, 1000d);
                RenderCustomValue(builder, 5, FeedComponents.custom_de_cattle.Field,
                    () => FeedComponents.custom_de_cattle.Value,
                    () => FeedComponents.custom_de_cattle.Value,
                    value => FeedComponents.custom_de_cattle.Value = value,
                    () => FeedComponents.custom_de_cattle.Unit,
                    () => FeedComponents.custom_de_cattle.Unit,
                    value => FeedComponents.custom_de_cattle.Unit = value,
                    FeedSelect.CustomDeCattleUnit, 100d);
                RenderCustomValue(builder, 6, FeedComponents.custom_protein_content.Field,
                    () => FeedComponents.custom_protein_content.Value,
                    () => FeedComponents.custom_protein_content.Value,
                    value => FeedComponents.custom_protein_content.Value = value,
                    () => FeedComponents.custom_protein_content.Unit,
                    () => FeedComponents.custom_protein_content.Unit,
                    value => FeedComponents.custom_protein_content.Unit = value,
                    FeedSelect.CustomProteinContentUnit, 1000d);
            }
            // The region select appears in both modes, between the feed choice and the
            // mode-specific inputs.
            AddGridItem(builder, 7, 12, RenderRegion);
            if (!IsAverageFeed)
            {
                AddGridItem(builder, 8, 12, RenderNumberOfDays);
                AddGridItem(builder, 9, 12, RenderDryMatterLabel, "pb-0");
                AddGridItem(builder, 10, 6, RenderDryMatterValue, "pt-0");
                AddGridItem(builder, 11, 6, RenderDryMatterUnit, "pt-0");
            }
            else
            {
                // The label spans the full row. The numeric field then takes 2 of the 12
                // large-screen columns and the slider takes the remaining 10; both edit the same
                // percentage.
                AddGridItem(builder, 12, 12, b => AddLabel(b, 0, "Percentage"), CenteredClass, CenteredStyle);
                AddGridItem(builder, 13, 2, RenderPercentageField, CenteredClass, CenteredStyle);
                AddGridItem(builder, 14, 10, RenderPercentageSlider);
            }
        }

        /// <summary>
        /// Herd section select bound with Value and ValueChanged. Its items pass valueIsCode false,
        /// so the stored herd_section is the option's Content text rather than its Code.
        /// </summary>
        private void RenderAnimalCategory(RenderTreeBuilder builder)
        {
            AddLabel(builder, 0, "Animal category");
            builder.OpenComponent<MudSelect<string>>(1);
            builder.AddAttribute(2, "zaldetor-id", $"feed_components_herd_section_{Index - 1}_select");
            builder.AddAttribute(3, "ReadOnly", !IsEditable);
            builder.AddAttribute(4, "For", (Expression<Func<string>>)(() => FeedComponents.herd_section));
            builder.AddAttribute(5, "Placeholder", "Choose category");
            builder.AddAttribute(6, "Variant", Variant.Text);
            builder.AddAttribute(7, "AnchorOrigin", Origin.BottomCenter);
            builder.AddAttribute(8, "Value", FeedComponents.herd_section);
            builder.AddAttribute(9, "ValueChanged", EventCallback.Factory.Create<string>(this, value => FeedComponents.herd_section = value));
            builder.AddAttribute(10, "ChildContent", (RenderFragment)(items => AddSelectItems(items, 0, AnimalCategory, false)));
            builder.CloseComponent();
        }

        /// <summary>
        /// Main feed select. Both TextChanged and ValueChanged write FeedComponents.item, but only
        /// the ValueChanged path runs OnFeedComponentValueChanged, which toggles the custom rows
        /// and refilters regions. Options carry Content strings. Outside average mode the
        /// compose-your-own group is listed first; in average mode AddFeedGroups drops the roughage
        /// with code "1".
        /// </summary>
        private void RenderFeedComponent(RenderTreeBuilder builder)
        {
            AddLabel(builder, 0, "Feed component");
            builder.OpenComponent<MudSelect<string>>(1);
            builder.AddAttribute(2, "zaldetor-id", $"feed_components_item_{Index - 1}_select");
            builder.AddAttribute(3, "ReadOnly", !IsEditable);
            builder.AddAttribute(4, "ValueChanged", EventCallback.Factory.Create<string>(this, OnFeedComponentValueChanged));
            builder.AddAttribute(5, "For", (Expression<Func<string>>)(() => FeedComponents.item));
            builder.AddAttribute(6, "Placeholder", "Choose feed component");
            builder.AddAttribute(7, "Variant", Variant.Text);
            builder.AddAttribute(8, "AnchorOrigin", Origin.BottomCenter);
            builder.AddAttribute(9, "Text", FeedComponents.item);
            builder.AddAttribute(10, "TextChanged", EventCallback.Factory.Create<string>(this, value => FeedComponents.item = value));
            builder.AddAttribute(11, "ChildContent", (RenderFragment)(items =>
            {
                if (!IsAverageFeed)
                {
                    AddGroupHeader(items, 0, "ComposeYourOwn", "Compose your own feed");
                    AddSelectItems(items, 1, FeedSelect.ComposeYourOwn, false, "ml-3");
                }
                AddFeedGroups(items, 2, false, IsAverageFeed);
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Base feed for a composed feed. It lists all eight feed groups with valueIsCode true, so
        /// the selected value is an option Code; OnBaseFeedComponentValueChanged needs that Code to
        /// find the option and its Content.
        /// </summary>
        private void RenderBaseFeedComponent(RenderTreeBuilder builder)
        {
            AddLabel(builder, 0, "Base feed component");
            builder.OpenComponent<MudSelect<string>>(1);
            builder.AddAttribute(2, "ReadOnly", !IsEditable);
            builder.AddAttribute(3, "ValueChanged", EventCallback.Factory.Create<string>(this, OnBaseFeedComponentValueChanged));
            builder.AddAttribute(4, "For", (Expression<Func<string>>)(() => FeedComponents.item_customised));
            builder.AddAttribute(5, "Placeholder", "Choose feed component");
            builder.AddAttribute(6, "Variant", Variant.Text);
            builder.AddAttribute(7, "AnchorOrigin", Origin.BottomCenter);
            builder.AddAttribute(8, "Text", FeedComponents.item_customised);
            builder.AddAttribute(9, "TextChanged", EventCallback.Factory.Create<string>(this, value => FeedComponents.item_customised = value));
            builder.AddAttribute(10, "ChildContent", (RenderFragment)(items => AddFeedGroups(items, 0, true, false)));
            builder.CloseComponent();
        }

        /// <summary>
        /// Renders one nutrient row as four grid items spanning 3 + 2 + 2 + 5 = 12 large-screen
        /// columns: label, numeric field, unit select and slider. The numeric field and slider
        /// share getValue and setValue, so editing either one moves the other on the next render.
        /// The field's bounds are 0 to 9999, while the slider runs from 0 to sliderMax.
        /// </summary>
        private void RenderCustomValue(RenderTreeBuilder builder, int sequence, string field,
            Expression<Func<double>> valueFor, Func<double> getValue, Action<double> setValue,
            Expression<Func<string>> unitFor, Func<string> getUnit, Action<string> setUnit,
            List<SelectModel> units, double sliderMax)
        {
            // The outer region lets every row reuse inner sequences 0 to 3 without clashing with
            // the other rows built by this method.
            builder.OpenRegion(sequence);
            AddGridItem(builder, 0, 3, b => AddLabel(b, 0, field), CenteredClass, CenteredStyle);
            AddGridItem(builder, 1, 2, b =>
            {
                b.OpenComponent<MudNumericField<double>>(0);
                b.AddAttribute(1, "ReadOnly", !IsEditable);
                b.AddAttribute(2, "Min", 0d);
                b.AddAttribute(3, "Max", 9999d);
                b.AddAttribute(4, "HideSpinButtons", true);
                b.AddAttribute(5, "Variant", Variant.Text);
                b.AddAttribute(6, "For", valueFor);
                b.AddAttribute(7, "Label", "Allocation");
                b.AddAttribute(8, "Value", getValue());
                // Creating the callback with this as receiver makes the component re-render after
                // setValue runs, so the slider and its caption pick up the new value.
                b.AddAttribute(9, "ValueChanged", EventCallback.Factory.Create(this, setValue));
                b.CloseComponent();
            }, CenteredClass, CenteredStyle);
            AddGridItem(builder, 2, 2, b =>
            {
                b.OpenComponent<MudSelect<string>>(0);
                b.AddAttribute(1, "ReadOnly", !IsEditable);
                b.AddAttribute(2, "For", unitFor);
                b.AddAttribute(3, "Placeholder", "Choose Unit");
                b.AddAttribute(4, "Variant", Variant.Text);
                b.AddAttribute(5, "AnchorOrigin", Origin.BottomCenter);
                b.AddAttribute(6, "Text", getUnit());
                b.AddAttribute(7, "TextChanged", EventCallback.Factory.Create(this, setUnit));
                b.AddAttribute(8, "ChildContent", (RenderFragment)(items => AddSelectItems(items, 0, units, false)));
                b.CloseComponent();
            }, CenteredClass, CenteredStyle);
            AddGridItem(builder, 3, 5, b =>
            {
                b.OpenComponent<MudSlider<double>>(0);
                b.AddAttribute(1, "Disabled", !IsEditable);
                b.AddAttribute(2, "Min", 0d);
                b.AddAttribute(3, "Max", sliderMax);
                b.AddAttribute(4, "Color", Color.Primary);
                b.AddAttribute(5, "Value", getValue());
                b.AddAttribute(6, "ValueChanged", EventCallback.Factory.Create(this, setValue));
                // The caption reads the current value and unit at render time; for example, 250
                // with "g / kg" shows as "Value: 250 g / kg".
                b.AddAttribute(7, "ChildContent", (RenderFragment)(text =>
                {
                    text.AddContent(0, "Value: ");
                    text.AddContent(1, getValue().ToString());
                    text.AddContent(2, " ");
                    text.AddContent(3, getUnit());
                }));
                b.CloseComponent();
            });
            builder.CloseRegion();
        }

        /// <summary>
        /// Region select fed from feedRegion, which UpdateFeedRegion may have narrowed; the stored
        /// region is the option's Content.
        /// </summary>
        private void RenderRegion(RenderTreeBuilder builder)
        {
            AddLabel(builder, 0, "Region");
            builder.OpenComponent<MudSelect<string>>(1);
            builder.AddAttribute(2, "zaldetor-id", $"feed_components_region_{Index - 1}_select");
            builder.AddAttribute(3, "ReadOnly", !IsEditable);
            builder.AddAttribute(4, "For", (Expression<Func<string>>)(() => FeedComponents.region));
            builder.AddAttribute(5, "Placeholder", "Choose region");
            builder.AddAttribute(6, "Variant", Variant.Text);
            builder.AddAttribute(7, "AnchorOrigin", Origin.BottomCenter);
            builder.AddAttribute(8, "Value", FeedComponents.region);
            builder.AddAttribute(9, "ValueChanged", EventCallback.Factory.Create<string>(this, value => FeedComponents.region = value));
            builder.AddAttribute(10, "ChildContent", (RenderFragment)(items => AddSelectItems(items, 0, feedRegion, false)));
            builder.CloseComponent();
        }

        /// <summary>
        /// Days of feeding as an integer. The field sets an upper bound of 367 and no minimum.
        /// </summary>
        private void RenderNumberOfDays(RenderTreeBuilder builder)
        {
            AddLabel(builder, 0, "Number of days");
            builder.OpenComponent<MudNumericField<int>>(1);
            builder.AddAttribute(2, "zaldetor-id", $"feed_components_number_of_days_{Index - 1}_input");
            builder.AddAttribute(3, "Max", 367);
            builder.AddAttribute(4, "ReadOnly", !IsEditable);
            builder.AddAttribute(5, "HideSpinButtons", true);
            builder.AddAttribute(6, "For", (Expression<Func<int>>)(() => FeedComponents.number_of_days));
            builder.AddAttribute(7, "Variant", Variant.Text);
            builder.AddAttribute(8, "Value", FeedComponents.number_of_days);
            builder.AddAttribute(9, "ValueChanged", EventCallback.Factory.Create<int>(this, value => FeedComponents.number_of_days = value));
            builder.CloseComponent();
        }

        /// <summary>
        /// Dry-matter label followed by an info link, laid out in one flex row; clicking the link
        /// calls OpenDialog from the base component with the intake help text.
        /// </summary>
        private void RenderDryMatterLabel(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "d-flex align-items-center");
            AddLabel(builder, 2, "DM / animal / day");
            builder.OpenComponent<MudLink>(3);
            builder.AddAttribute(4, "Class", "ml-2");
            builder.AddAttribute(5, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OpenDialog("Enter dry matter (DM) intake per animal per day averaged throughout the whole year.")));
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
        }

        /// <summary>
        /// Amount half of the dry_matter pair. It sits beside RenderDryMatterUnit in two 6-column
        /// grid items.
        /// </summary>
        private void RenderDryMatterValue(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MudNumericField<double>>(0);
            builder.AddAttribute(1, "zaldetor-id", $"feed_components_dry_matter_value_{Index - 1}_input");
            builder.AddAttribute(2, "ReadOnly", !IsEditable);
            builder.AddAttribute(3, "HideSpinButtons", true);
            builder.AddAttribute(4, "For", (Expression<Func<double>>)(() => FeedComponents.dry_matter.Value));
            builder.AddAttribute(5, "Variant", Variant.Text);
            builder.AddAttribute(6, "Value", FeedComponents.dry_matter.Value);
            builder.AddAttribute(7, "ValueChanged", EventCallback.Factory.Create<double>(this, value => FeedComponents.dry_matter.Value = value));
            builder.CloseComponent();
        }

        private void RenderDryMatterUnit(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MudSelect<string>>(0);
            builder.AddAttribute(1, "zaldetor-id", $"feed_components_dry_matter_unit_{Index - 1}_select");
            builder.AddAttribute(2, "ReadOnly", !IsEditable);
            builder.AddAttribute(3, "For", (Expression<Func<string>>)(() => FeedComponents.dry_matter.Unit));
            builder.AddAttribute(4, "Placeholder", "Choose unit");
            builder.AddAttribute(5, "Variant", Variant.Text);
            builder.AddAttribute(6, "AnchorOrigin", Origin.BottomCenter);
            builder.AddAttribute(7, "Value", FeedComponents.dry_matter.Unit);
            builder.AddAttribute(8, "ValueChanged", EventCallback.Factory.Create<string>(this, value => FeedComponents.dry_matter.Unit = value));
            // Unlike the other selects in this card, weight units are stored by Code, because
            // valueIsCode is true.
            builder.AddAttribute(9, "ChildContent", (RenderFragment)(items => AddSelectItems(items, 0, FeedSelect.WeightUnit, true)));
            builder.CloseComponent();
        }

        /// <summary>
        /// Field and slider both call OnPercentageChange, which keeps the int and the model string
        /// equal; the field bounds input to 0 through 100.
        /// </summary>
        private void RenderPercentageField(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MudNumericField<int>>(0);
            builder.AddAttribute(1, "zaldetor-id", $"percentage_{Index - 1}_input");
            builder.AddAttribute(2, "Min", 0);
            builder.AddAttribute(3, "Max", 100);
            builder.AddAttribute(4, "ReadOnly", !IsEditable);
            builder.AddAttribute(5, "HideSpinButtons", true);
            builder.AddAttribute(6, "Variant", Variant.Text);
            builder.AddAttribute(7, "For", (Expression<Func<int>>)(() => percentage));
            builder.AddAttribute(8, "Label", "Percentage");
            builder.AddAttribute(9, "Value", percentage);
            builder.AddAttribute(10, "ValueChanged", EventCallback.Factory.Create<int>(this, OnPercentageChange));
            builder.CloseComponent();
        }

        private void RenderPercentageSlider(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MudSlider<int>>(0);
            builder.AddAttribute(1, "zaldetor-id", $"percentage_{Index - 1}_slider");
            builder.AddAttribute(2, "ValueChanged", EventCallback.Factory.Create<int>(this, OnPercentageChange));
            builder.AddAttribute(3, "Disabled", !IsEditable);
            builder.AddAttribute(4, "Value", percentage);
            builder.AddAttribute(5, "Min", 0);
            builder.AddAttribute(6, "Max", 100);
            builder.AddAttribute(7, "Color", Color.Primary);
            // The caption reads the int field; for example, a percentage of 35 shows as "Value:
            // 35%".
            builder.AddAttribute(8, "ChildContent", (RenderFragment)(text =>
            {
                text.AddContent(0, "Value: ");
                text.AddContent(1, percentage.ToString());
                text.AddContent(2, "%");
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Adds the eight standard feed groups in a fixed order, each a disabled bold header
        /// followed by its indented options. valueIsCode chooses whether options carry Code or
        /// Content as their value. The whole block sits in one region, so callers can place it at a
        /// single sequence.
        /// </summary>
        private void AddFeedGroups(RenderTreeBuilder builder, int sequence, bool valueIsCode, bool hideFirstRoughage)
        {
            builder.OpenRegion(sequence);
            AddGroupHeader(builder, 0, "Roughages", "Roughages");
            // The condition keeps every roughage when hideFirstRoughage is false and removes only
            // the item with Code "1" when it is true.
            AddSelectItems(builder, 1, FeedSelect.Roughages.Where(item => !hideFirstRoughage || item.Code != "1"), valueIsCode, "ml-3");
            AddGroupHeader(builder, 2, "Cereals", "Cereals");
            AddSelectItems(builder, 3, FeedSelect.Cereals, valueIsCode, "ml-3");
            AddGroupHeader(builder, 4, "ProcessingByProducts", "Processing By Products");
            AddSelectItems(builder, 5, FeedSelect.ProcessingByProducts, valueIsCode, "ml-3");
            AddGroupHeader(builder, 6, "CompoundFeed", "Compound Feed");
            AddSelectItems(builder, 7, FeedSelect.CompoundFeed, valueIsCode, "ml-3");
            AddGroupHeader(builder, 8, "CakesMeal", "Cakes Meal");
            AddSelectItems(builder, 9, FeedSelect.CakesMeal, valueIsCode, "ml-3");
            AddGroupHeader(builder, 10, "Pulses", "Pulses");
            AddSelectItems(builder, 11, FeedSelect.Pulses, valueIsCode, "ml-3");
            AddGroupHeader(builder, 12, "RootCrops", "Root Crops");
            AddSelectItems(builder, 13, FeedSelect.RootCrops, valueIsCode, "ml-3");
            AddGroupHeader(builder, 14, "Other", "Other");
            AddSelectItems(builder, 15, FeedSelect.Other, valueIsCode, "ml-3");
            builder.CloseRegion();
        }

        /// <summary>
        /// Wraps one fragment in a MudItem whose lg value sets its width in 12-column large-screen
        /// units. Class and Style are added only when given, and the fixed inner sequences 1 to 4
        /// stay the same either way, so omitting them still diffs correctly.
        /// </summary>
        private static void AddGridItem(RenderTreeBuilder builder, int sequence, int lg, RenderFragment content, string cssClass = null, string style = null)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<MudItem>(0);
            builder.AddAttribute(1, "lg", lg);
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
        /// Subtitle text used as a label above or beside an input; the optional class adds spacing,
        /// as the compose-your-own note does with mt-2 mb-1.
        /// </summary>
        private static void AddLabel(RenderTreeBuilder builder, int sequence, string text, string cssClass = null)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<MudText>(0);
            if (cssClass != null)
            {
                builder.AddAttribute(1, "Class", cssClass);
            }
            builder.AddAttribute(2, "Typo", Typo.subtitle1);
            builder.AddAttribute(3, "ChildContent", (RenderFragment)(b => b.AddContent(0, text)));
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Group titles are disabled select items, so they appear in the dropdown but cannot be
        /// chosen. The title is inserted as raw markup inside strong tags rather than as text, so
        /// any angle brackets in it would be parsed as HTML.
        /// </summary>
        private static void AddGroupHeader(RenderTreeBuilder builder, int sequence, string value, string title)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<MudSelectItem<string>>(0);
            builder.AddAttribute(1, "Class", "ml-3");
            builder.AddAttribute(2, "Disabled", true);
            builder.AddAttribute(3, "Value", value);
            builder.AddAttribute(4, "ChildContent", (RenderFragment)(b => b.AddMarkupContent(0, $"<strong>{title}</strong>")));
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Emits one MudSelectItem per entry, all at sequence 0 inside a region, as loop output
        /// normally is; the region keeps these frames apart from the caller's. An empty sequence
        /// emits only the empty region.
        /// </summary>
        private static void AddSelectItems(RenderTreeBuilder builder, int sequence, IEnumerable<SelectModel> items, bool valueIsCode, string cssClass = null)
        {
            builder.OpenRegion(sequence);
            foreach (var item in items)
            {
                builder.OpenComponent<MudSelectItem<string>>(0);
                if (cssClass != null)
                {
                    builder.AddAttribute(1, "Class", cssClass);
                }
                builder.AddAttribute(2, "Value", valueIsCode ? item.Code : item.Content);
                builder.AddAttribute(3, "ChildContent", (RenderFragment)(b => b.AddContent(0, item.Content)));
                builder.CloseComponent();
            }
            builder.CloseRegion();
        }

        /// <summary>
        /// Stores the value in the int field and as its decimal string in the model; for example,
        /// 40 becomes "40".
        /// </summary>
        private void OnPercentageChange(int value)
        {
            percentage = value;
            FeedComponents.percentage = percentage.ToString();
        }

        public void OnRemoveFeed()
        {
            OnRemoveAction.Invoke(FeedComponents);
        }
        /// <summary>
        /// True while the selected feed is the compose-your-own entry; RenderGrid reads it to add
        /// the extra rows. It is set in OnInitialized and in OnFeedComponentValueChanged.
        /// </summary>
        bool ComposeOwnFeed = false;



        /// <summary>
        /// Runs when the main feed changes, and refilters the region list from the raw item text
        /// first. Picking compose-your-own turns on the custom rows with default units g / kg, MJ /
        /// kg and g / kg. Any other feed sets the three custom values to 0, clears their units and
        /// clears the base feed, so no custom data stays on a plain feed.
        /// </summary>
        private void OnFeedComponentValueChanged(string value)
        {
            FeedComponents.item = value;
            UpdateFeedRegion(value);
            if (value == "Compose your own feed")
            {
                ComposeOwnFeed = true;
                FeedComponents.custom_dry_matter_content.Unit = "g / kg";
                FeedComponents.custom_de_cattle.Unit = "MJ / kg";
                FeedComponents.custom_protein_content.Unit = "g / kg";
            }
            else
            {
                ComposeOwnFeed = false;
                FeedComponents.custom_dry_matter_content.Value = 0;
                FeedComponents.custom_de_cattle.Value = 0;
                FeedComponents.custom_protein_content.Value = 0;
                FeedComponents.custom_dry_matter_content.Unit = null;
                FeedComponents.custom_de_cattle.Unit = null;
                FeedComponents.custom_protein_content.Unit = null;
                FeedComponents.item_customised = null;

            }
        }

        /// <summary>
        /// Concatenates the eight feed groups in the same order as AddFeedGroups and takes the
        /// first option whose Code equals the chosen value; if a Code repeated across groups, the
        /// earlier group would win. The match's Content drives region filtering, and when nothing
        /// matches, feedRegion is left as it was.
        /// </summary>
        private void OnBaseFeedComponentValueChanged(string value)
        {
            FeedComponents.item_customised = value;
            List<SelectModel> selectModels = new List<SelectModel>();
            selectModels.AddRange(FeedSelect.Roughages);
            selectModels.AddRange(FeedSelect.Cereals);
            selectModels.AddRange(FeedSelect.ProcessingByProducts);
            selectModels.AddRange(FeedSelect.CompoundFeed);
            selectModels.AddRange(FeedSelect.CakesMeal);
            selectModels.AddRange(FeedSelect.Pulses);
            selectModels.AddRange(FeedSelect.RootCrops);
            selectModels.AddRange(FeedSelect.Other);
            var matchingFeed = selectModels.FirstOrDefault(f => f.Code == value);
            if (matchingFeed != null)
            {
                UpdateFeedRegion(matchingFeed.Content);
            }
        }

        /// <summary>
        /// Narrows the Region select to the regions listed for one feed. It first restores the full
        /// FeedSelect.FeedRegion list, then runs the first branch whose test matches
        /// ComponentContent and returns. A name that matches no branch keeps the full list.
        /// </summary>
        private void UpdateFeedRegion(string ComponentContent)
        {
            string[] countriesToSelect = new string[]{};
            this.feedRegion = FeedSelect.FeedRegion;
            // Checked before every named feed, so a name in FeedComponentList gets only Global
            // (world) even if a later branch names it. This is the only branch that also writes
            // FeedComponents.region, preselecting that single option.
            if(FeedSelect.FeedComponentList.Contains(ComponentContent))
            {
                countriesToSelect = new string[] { "Global (world)" };
                // Filtering keeps FeedSelect.FeedRegion's own order, not the array's, and drops
                // listed names that FeedRegion lacks; matching is exact string equality on each
                // option's Content.
                this.feedRegion = FeedSelect.FeedRegion.Where(country => countriesToSelect.Contains(country.Content)).ToList();
                FeedComponents.region = "Global (world)";
                return;
            }

            // From here on, branches only replace the option list. FeedComponents.region keeps its
            // previous value even when that region is not among the new options.
            if(ComponentContent == "Wheat")
            {
                countriesToSelect = new string[]
                {
                    "Bulgaria",
                    "China",
                    "Canada",
                    "Switzerland",
                    "Belgium",
                    "United Kingdom",
                    "Hungary",
                    "Ireland",
                    "Brazil",
                    "Romania",
                    "Czechia",
                    "Argentina",
                    "Austria",
                    "Estonia",
                    "Pakistan",
                    "Sweden",
                    "Ukraine",
                    "Greece",
                    "France",
                    "Latvia",
                    "Germany",
                    "Poland",
                    "Lithuania",
                    "Mexico",
                    "Spain",
                    "India",
                    "Denmark",
                    "Portugal",
                    "Italy",
                    "Finland",
                    "Norway",
                    "Netherlands",
                    "European Union + EFTA",
                    "Global (world)"
                };
                this.feedRegion = FeedSelect.FeedRegion.Where(country => countriesToSelect.Contains(country.Content)).ToList();
                return;
            }

            // Same regions as the Wheat branch, in the same order.
            if(ComponentContent == "Barley")
            {
                countriesToSelect = new string[]
                {
                    "Bulgaria",
                    "China",
                    "Canada",
                    "Switzerland",
                    "Belgium",
                    "United Kingdom",
                    "Hungary",
                    "Ireland",
                    "Brazil",
                    "Romania",
                    "Czechia",
                    "Argentina",
                    "Austria",
                    "Estonia",
                    "Pakistan",
                    "Sweden",
                    "Ukraine",
                    "Greece",
                    "France",
                    "Latvia",
                    "Germany",
                    "Poland",
                    "Lithuania",
                    "Mexico",
                    "Spain",
                    "India",
                    "Denmark",
                    "Portugal",
                    "Italy",
                    "Finland",
                    "Norway",
                    "Netherlands",
                    "European Union + EFTA",
                    "Global (world)"
                };
                this.feedRegion = FeedSelect.FeedRegion.Where(country => countriesToSelect.Contains(country.Content)).ToList();
                return;
            }

            if(ComponentContent == "Maize / corn grain")
            {
                countriesToSelect = new string[]
                {
                    "United States of America",
                    "European Union + EFTA",
                    "Canada",
                    "Global (world)"
                };
                this.feedRegion = FeedSelect.FeedRegion.Where(country => countriesToSelect.Contains(country.Content)).ToList();
                return;
            }


            if(ComponentContent == "Oats")
            {
                countriesToSelect = new string[]
                {
                    "Bulgaria",
                    "Hungary",
                    "Finland",
                    "Belgium",
                    "Germany",
                    "Czechia",
                    "Canada",
                    "Austria",
                    "Estonia",
                    "Lithuania",
                    "Spain",
                    "France",
                    "Greece",
                    "Slovakia",
                    "Italy",
                    "Latvia",
                    "Poland",
                    "Portugal",
                    "Sweden",
                    "Denmark",
                    "United Kingdom",
                    "United States of America",
                    "Romania",
                    "Global (world)",
                    "European Union + EFTA"
                };
                this.feedRegion = FeedSelect.FeedRegion.Where(country => countriesToSelect.Contains(country.Content)).ToList();
                return;
            }

            // Example: for Rice, the select shows whichever of India, China, United States of
            // America and Global (world) exist in FeedRegion, in FeedRegion's order.
            if(ComponentContent == "Rice")
            {
                countriesToSelect = new string[]
                {
                    "India",
                    "China",
                    "United States of America",
                    "Global (world)"
                };
                this.feedRegion = FeedSelect.FeedRegion.Where(country => countriesToSelect.Contains(country.Content)).ToList();
                return;
            }

            if(ComponentContent == "Rye")
            {
                countriesToSelect = new string[]
                {
                    "Austria",
                    "Slovakia",
                    "Portugal",
                    "Lithuania",
                    "Belgium",
                    "Poland",
                    "Norway",
                    "Denmark",
                    "Latvia",
                    "Finland",
                    "Hungary",
                    "Italy",
                    "Estonia",
                    "Czechia",
                    "Romania",
                    "Greece",
                    "France",
                    "Bulgaria",
                    "Sweden",
                    "Germany",
                    "Spain",
                    "European Union + EFTA",
                    "Global (world)"
                };
                this.feedRegion = FeedSelect.FeedRegion.Where(country => countriesToSelect.Contains(country.Content)).ToList();
                return;
            }

            if (ComponentContent == "Sorghum")
            {
                countriesToSelect = new string[]
                {
                    "Argentina",
                    "South Africa",
                    "India",
                    "United States of America",
                    "Global (world)"
                };
                this.feedRegion = FeedSelect.FeedRegion.Where(country => countriesToSelect.Contains(country.Content)).ToList();
                return;
            }

            // Feeds in FeedComponentList2 get only the EU + EFTA and global options. This test
            // comes after the named grains, so those branches take precedence over membership in
            // this list.
            if(FeedSelect.FeedComponentList2.Contains(ComponentContent))
            {
                countriesToSelect = new string[] { "European Union + EFTA", "Global (world)" };
                this.feedRegion = FeedSelect.FeedRegion.Where(country => countriesToSelect.Contains(country.Content)).ToList();
                return;
            }


            // Both high-grain diets share one list: the Wheat regions without European Union +
            // EFTA.
            if(ComponentContent == "High wheat or barley diet (up to 15% forage)" || ComponentContent == "High corn diet (up to 15% forage)")
            {
                countriesToSelect = new string[]
                {
                    "Bulgaria",
                    "China",
                    "Canada",
                    "Switzerland",
                    "Belgium",
                    "United Kingdom",
                    "Hungary",
                    "Ireland",
                    "Brazil",
                    "Romania",
                    "Czechia",
                    "Argentina",
                    "Austria",
                    "Estonia",
                    "Pakistan",
                    "Sweden",
                    "Ukraine",
                    "Greece",
                    "France",
                    "Latvia",
                    "Germany",
                    "Poland",
                    "Lithuania",
                    "Mexico",
                    "Spain",
                    "India",
                    "Denmark",
                    "Portugal",
                    "Italy",
                    "Finland",
                    "Norway",
                    "Netherlands",
                    "Global (world)"
                };
                this.feedRegion = FeedSelect.FeedRegion.Where(country => countriesToSelect.Contains(country.Content)).ToList();
                return;
            }

            if(ComponentContent == "Brans")
            {
                countriesToSelect = new string[] { "Belgium", "Spain", "Global (world)", "Netherlands", "Germany", "European Union + EFTA" };
                this.feedRegion = FeedSelect.FeedRegion.Where(country => countriesToSelect.Contains(country.Content)).ToList();
                return;
            }


            if(ComponentContent == "Dried distillers grains (DDGS) / Draff")
            {
                countriesToSelect = new string[] { "European Union + EFTA", "United States of America", "Global (world)" };
                this.feedRegion = FeedSelect.FeedRegion.Where(country => countriesToSelect.Contains(country.Content)).ToList();
                return;
            }

            if(ComponentContent == "Soy hull")
            {
                countriesToSelect = new string[] { "Italy", "Netherlands", "United Kingdom", "Germany", "Brazil", "Argentina", "European Union + EFTA", "Global (world)", "Portugal", "France", "Spain" };
                this.feedRegion = FeedSelect.FeedRegion.Where(country => countriesToSelect.Contains(country.Content)).ToList();
                return;
            }

            // Tests throughout are exact-string matches, so this entry and Molasses below are
            // separate branches with different region lists.
            if(ComponentContent == "Sugarbeet / sugarcane molasses")
            {
                countriesToSelect = new string[]
                {
                    "United States of America",
                    "Australia",
                    "Brazil",
                    "Pakistan",
                    "India",
                    "Sudan",
                    "Global (world)"
                };
                this.feedRegion = FeedSelect.FeedRegion.Where(country => countriesToSelect.Contains(country.Content)).ToList();
                return;
            }

            if(ComponentContent == "Molasses")
            {
                countriesToSelect = new string[] { "Germany", "Australia", "Belgium", "Italy", "France", "United Kingdom", "Netherlands", "Poland", "European Union + EFTA", "Spain", "Global (world)" };
                this.feedRegion = FeedSelect.FeedRegion.Where(country => countriesToSelect.Contains(country.Content)).ToList();
                return;
            }

            if(ComponentContent == "Soybean cake/meal")
            {
                countriesToSelect = new string[] { "Germany", "Brazil", "United Kingdom", "European Union + EFTA", "Portugal", "Netherlands", "Spain", "Argentina", "France", "Italy", "Global (world)" };
                this.feedRegion = FeedSelect.FeedRegion.Where(country => countriesToSelect.Contains(country.Content)).ToList();
                return;
            }


            if(ComponentContent == "Rapeseed cake/meal")
            {
                countriesToSelect = new string[] { "Belgium", "Netherlands", "Austria", "France", "Czechia", "Global (world)", "European Union + EFTA", "Germany", "Denmark", "Poland", "United Kingdom" };
                this.feedRegion = FeedSelect.FeedRegion.Where(country => countriesToSelect.Contains(country.Content)).ToList();
                return;
            }

            if(ComponentContent == "Sunflower cake/meal")
            {
                countriesToSelect = new string[] { "France", "Ukraine", "China", "Romania", "Germany", "Argentina", "Spain", "Netherlands", "Hungary", "Global (world)", "Italy" , "European Union + EFTA", "Bulgaria"};
                this.feedRegion = FeedSelect.FeedRegion.Where(country => countriesToSelect.Contains(country.Content)).ToList();
                return;
            }

            if(ComponentContent == "Cottonseed cake/meal")
            {
                countriesToSelect = new string[] { "United States of America", "Global (world)" };
                this.feedRegion = FeedSelect.FeedRegion.Where(country => countriesToSelect.Contains(country.Content)).ToList();
                return;
            }

            if(ComponentContent == "Palm kernel cake/meal")
            {
                countriesToSelect = new string[] { "Indonesia", "Malaysia", "Global (world)" };
                this.feedRegion = FeedSelect.FeedRegion.Where(country => countriesToSelect.Contains(country.Content)).ToList();
                return;
            }

            if(ComponentContent == "Soybean")
            {
                countriesToSelect = new string[] { "Argentina", "Romania", "Italy", "Hungary", "India", "Mexico", "United States of America", "Brazil", "Poland", "Canada", "China", "France", "Global (world)", "European Union + EFTA" };
                this.feedRegion = FeedSelect.FeedRegion.Where(country => countriesToSelect.Contains(country.Content)).ToList();
                return;
            }

            if(ComponentContent == "Peas")
            {
                countriesToSelect = new string[] { "Czechia", "Spain", "Australia", "Sweden", "France", "Germany", "Romania", "United Kingdom", "Italy", "Canada", "Global (world)", "European Union + EFTA" };
                this.feedRegion = FeedSelect.FeedRegion.Where(country => countriesToSelect.Contains(country.Content)).ToList();
                return;
            }

            if(ComponentContent == "Cassava / tapioca")
            {
                countriesToSelect = new string[] { "Thailand", "Global (world)" };
                this.feedRegion = FeedSelect.FeedRegion.Where(country => countriesToSelect.Contains(country.Content)).ToList();
                return;
            }

            // Fodder beet and sugar beet pulp share one list. This is the last branch, so any name
            // that gets past it keeps the full region list restored at the top.
            if(ComponentContent == "Fodder beet" || ComponentContent == "Sugar beet pulp")
            {
                countriesToSelect = new string[] { "Denmark", "Lithuania", "Germany", "Finland", "United Kingdom", "Czechia", "Italy", "Hungary", "Sweden", "Netherlands", "Poland", "Romania", "Austria", "Ukraine", "Switzerland", "France", "Spain", "Belgium", "Global (world)", "European Union + EFTA" };
                this.feedRegion = FeedSelect.FeedRegion.Where(country => countriesToSelect.Contains(country.Content)).ToList();
                return;
            }
        }


    }
}
