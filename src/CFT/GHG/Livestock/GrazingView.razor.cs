/*
 * Renders an editor for one grazing record: a 0–100 integer slider for the grazing percentage and
 * two integer dropdowns for grazing type and grazing quality. BuildRenderTree lays out three
 * full-width grid rows and hands the titles and dropdowns to AddTitle and AddSelect. Each helper
 * takes a base sequence number and adds fixed offsets to it. Every edit is written straight back
 * into the Grazing object through a ValueChanged callback, so whoever passed that object in sees
 * the change. When IsEditable is false, the slider is disabled and both dropdowns are read-only.
 */
using Zaldetor.Web.UI.Commons.Client.CFT.Models.Livestocks;
using Zaldetor.Web.UI.Commons.Client.Forms.Projects.PIN.Model;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace Zaldetor.Web.UI.Commons.Client.CFT.GHG.Livestock
{
    public class GrazingView : ComponentBase
    {
        [Parameter]
        public LivestockDataFormModel LivestockData { get; set; } = new LivestockDataFormModel();

        [Parameter]
        public GrazingFormModel Grazing { get; set; } = new GrazingFormModel();

        /// <summary>
        /// Defaults to true, so the inputs accept edits unless the parent passes false.
        /// </summary>
        [Parameter]
        public bool IsEditable { get; set; } = true;

        /// <summary>
        /// Turns a stored type code back into the label the dropdown shows. Any value of 0 or less
        /// counts as nothing chosen and gives empty text. For example, 3 is matched against the
        /// option whose Code is "3", and a code with no matching option also gives empty text.
        /// </summary>
        private Func<int, string> type = (p) =>
        {
            if (p <= 0)
                return string.Empty;
            return Commons.Client.CFT.Livestock.LivestockSelect.JuvenileGrazingType
                .Where(c => c.Code == p.ToString())?
                .FirstOrDefault()?.Content ?? string.Empty;
        };

        /// <summary>
        /// Works the same way as the type mapping but looks labels up in the grazing quality list,
        /// so 0 or less or an unknown code shows as empty text.
        /// </summary>
        private Func<int, string> quality = (p) =>
        {
            if (p <= 0)
                return string.Empty;
            return Commons.Client.CFT.Livestock.LivestockSelect.JuvenileGrazingQuality
                   .Where(c => c.Code == p.ToString())?
                   .FirstOrDefault()?.Content ?? string.Empty;
        };

        /// <summary>
        /// The sequence numbers are reserved in blocks so they never collide: 6–9 for the first
        /// title and 10–20 for the slider, 24–27 and 30–43 for the type row, and 53–56 and 60–73
        /// for the quality row. These gaps match the offsets AddTitle and AddSelect use, so a
        /// change to either helper needs matching changes here.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MudGrid>(0);
            builder.AddAttribute(1, "Justify", Justify.Center);
            builder.AddAttribute(2, "ChildContent", (RenderFragment)(grid =>
            {
                grid.OpenComponent<MudItem>(3);
                grid.AddAttribute(4, "lg", 12);
                grid.AddAttribute(5, "ChildContent", (RenderFragment)(cell =>
                {
                    AddTitle(cell, 6, "Grazing percentage");
                    cell.OpenComponent<MudSlider<int>>(10);
                    cell.AddAttribute(11, "Disabled", !IsEditable);
                    cell.AddAttribute(12, "Min", 0);
                    cell.AddAttribute(13, "Max", 100);
                    cell.AddAttribute(14, "Color", Color.Primary);
                    cell.AddAttribute(15, "Value", Grazing.percentage);
                    // The callback is created with this component as its receiver, so the
                    // component re-renders after each change and the label below picks up the new
                    // percentage.
                    cell.AddAttribute(16, "ValueChanged", EventCallback.Factory.Create<int>(this, value => Grazing.percentage = value));
                    cell.AddAttribute(17, "ChildContent", (RenderFragment)(label =>
                    {
                        label.AddContent(18, "Value: ");
                        // This reads the value at render time, so the label always shows what is
                        // currently stored in Grazing.
                        label.AddContent(19, Grazing.percentage.ToString());
                        label.AddContent(20, "%");
                    }));
                    cell.CloseComponent();
                }));
                grid.CloseComponent();

                grid.OpenComponent<MudItem>(21);
                grid.AddAttribute(22, "lg", 12);
                grid.AddAttribute(23, "ChildContent", (RenderFragment)(cell =>
                {
                    AddTitle(cell, 24, "Grazing type");
                    AddSelect(cell, 30, type, () => Grazing.type, "Choose type", Grazing.type,
                        value => Grazing.type = value,
                        Commons.Client.CFT.Livestock.LivestockSelect.JuvenileGrazingType);
                }));
                grid.CloseComponent();

                grid.OpenComponent<MudItem>(50);
                grid.AddAttribute(51, "lg", 12);
                grid.AddAttribute(52, "ChildContent", (RenderFragment)(cell =>
                {
                    AddTitle(cell, 53, "Grazing quality");
                    AddSelect(cell, 60, quality, () => Grazing.quality, "Choose quality", Grazing.quality,
                        value => Grazing.quality = value,
                        Commons.Client.CFT.Livestock.LivestockSelect.JuvenileGrazingQuality);
                }));
                grid.CloseComponent();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Uses four consecutive sequence numbers, from sequence to sequence + 3.
        /// </summary>
        private static void AddTitle(RenderTreeBuilder builder, int sequence, string title)
        {
            builder.OpenComponent<MudText>(sequence);
            builder.AddAttribute(sequence + 1, "Typo", Typo.subtitle1);
            builder.AddAttribute(sequence + 2, "ChildContent", (RenderFragment)(text => text.AddContent(sequence + 3, title)));
            builder.CloseComponent();
        }

        /// <summary>
        /// Uses the sequence numbers from sequence to sequence + 13. The field expression tells
        /// MudSelect which model property it is bound to, and value and setValue give the current
        /// value and the write-back path.
        /// </summary>
        private void AddSelect(RenderTreeBuilder builder, int sequence, Func<int, string> toString,
            Expression<Func<int>> field, string text, int value, Action<int> setValue,
            IEnumerable<SelectModel> options)
        {
            builder.OpenComponent<MudSelect<int>>(sequence);
            builder.AddAttribute(sequence + 1, "ReadOnly", !IsEditable);
            builder.AddAttribute(sequence + 2, "ToStringFunc", toString);
            builder.AddAttribute(sequence + 3, "Variant", Variant.Text);
            builder.AddAttribute(sequence + 4, "For", field);
            builder.AddAttribute(sequence + 5, "Text", text);
            builder.AddAttribute(sequence + 6, "AnchorOrigin", Origin.BottomCenter);
            builder.AddAttribute(sequence + 7, "Value", value);
            builder.AddAttribute(sequence + 8, "ValueChanged", EventCallback.Factory.Create<int>(this, setValue));
            builder.AddAttribute(sequence + 9, "ChildContent", (RenderFragment)(list =>
            {
                // Every option reuses the same sequence numbers inside this loop, which Blazor
                // allows for repeated content. int.Parse throws a FormatException if a Code is not
                // an integer string.
                foreach (var option in options)
                {
                    list.OpenComponent<MudSelectItem<int>>(sequence + 10);
                    list.AddAttribute(sequence + 11, "Value", int.Parse(option.Code));
                    list.AddAttribute(sequence + 12, "ChildContent", (RenderFragment)(item => item.AddContent(sequence + 13, option.Content)));
                    list.CloseComponent();
                }
            }));
            builder.CloseComponent();
        }
    }


}
