/*
 * Renders a MudBlazor multi-select of countries with flag images and a Select All option, built in
 * code rather than in markup. Each item's value is the country name from Countries.CountryList,
 * and a divider follows the third item. On a selection change, OnSelectedValuesChanged rewrites
 * the displayed text in CountryName and then passes the raw selected names to the parent through
 * GetCountryCode.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;
using Zaldetor.Web.UI.Shared.Model;


namespace Zaldetor.Web.UI.Commons.Client.Input
{
    public class MultiSelectCountry : ComponentBase
    {
        [Parameter]
        public bool ReadOnly { get; set; } 
        [Parameter]
        public string CountryName { get; set; } = string.Empty;
        [Parameter]
        public EventCallback<IEnumerable<string>> GetCountryCode { get; set; }
        [Parameter]
        public string Label { get; set; } = string.Empty;
        [Parameter]
        public string Placeholder { get; set; } = "Country";

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Sequence numbers are fixed constants rather than counters because Blazor diffs the
            // render tree by source position, so items built in the loop reuse the same numbers on
            // each iteration.
            builder.OpenComponent<MudSelect<string>>(0);
            builder.AddAttribute(1, "Variant", Variant.Text);
            builder.AddAttribute(2, "ReadOnly", ReadOnly);
            builder.AddAttribute(3, "Placeholder", Placeholder);
            builder.AddAttribute(4, "MultiSelection", true);
            builder.AddAttribute(5, "SelectAll", true);
            builder.AddAttribute(6, "SelectAllText", "All");
            builder.AddAttribute(7, "Label", Label);
            builder.AddAttribute(8, "SelectedValuesChanged", EventCallback.Factory.Create<IEnumerable<string>>(this, OnSelectedValuesChanged));
            builder.AddAttribute(9, "Text", CountryName);
            builder.AddAttribute(10, "TextChanged", EventCallback.Factory.Create<string>(this, value => CountryName = value));
            builder.AddAttribute(11, "ChildContent", (RenderFragment)(listBuilder =>
            {
                // index starts at 1 and grows after each item, so the index == 3 check adds one
                // MudDivider right after the third country; with fewer than three countries no
                // divider appears.
                int index = 1;
                foreach (var country in Countries.CountryList)
                {
                    listBuilder.OpenComponent<MudSelectItem<string>>(12);
                    listBuilder.AddAttribute(13, "Value", country.Country);
                    listBuilder.AddAttribute(14, "ChildContent", (RenderFragment)(itemBuilder =>
                    {
                        itemBuilder.OpenElement(15, "img");
                        itemBuilder.AddAttribute(16, "src", country.FlagPath);
                        itemBuilder.AddAttribute(17, "height", "20");
                        itemBuilder.AddAttribute(18, "class", "mr-2");
                        itemBuilder.CloseElement();
                        itemBuilder.AddContent(19, " ");
                        itemBuilder.AddContent(20, country.Country);
                    }));
                    listBuilder.CloseComponent();
                    if (index == 3)
                    {
                        listBuilder.OpenComponent<MudDivider>(21);
                        listBuilder.CloseComponent();
                    }
                    index++;
                }
            }));
            builder.CloseComponent();
        }

        private async Task OnSelectedValuesChanged(IEnumerable<string> values)
        {
            // No selection, or more than 200 names, displays All. Otherwise the names are joined
            // in selection order, so France and Japan give "France, Japan".
            if(values.Count() == 0 || values.Count() > 200)
            {
                CountryName = "All";
            }            
            else           
            {
                CountryName = string.Join(", ", values.Select(x => x))?? "";
            }
            // The parent gets the selected values unchanged, so an empty selection arrives as an
            // empty sequence even though the text shows All.
            await GetCountryCode.InvokeAsync(values);
         
        }
    }
}
