using Zaldetor.Web.UI.Shared.Model;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;

namespace Zaldetor.Web.UI.Commons.Client.Input;

public class Country : ComponentBase
{
    /// <summary>
    /// Determines if the MudSelect component should be read only.
    /// Default is false.
    /// MudSelect ReadOnly.
    /// </summary>
    [Parameter] public bool ReadOnly { get; set; } = false;

    /// <summary>
    /// Determines if Mudselect components should have disabled as true.
    /// Default is false.
    /// Mudselect Disabled.
    /// </summary>
    [Parameter] public bool Disabled { get; set; } = false;

    /// <summary>
    /// Mudselect component "zaldetor-id" attribute is used to identify each of component on UPF forms, and used
    /// to easily locate the those components that were used on those UPF forms.
    /// </summary>
    [Parameter] public string ZaldetorId { get; set; } = "country_select";

    /// <summary>
    /// Mudselect For function for linq method
    /// </summary>
    [Parameter] public required System.Linq.Expressions.Expression<Func<string>> For { get; set; }

    /// <summary>
    /// The current selected MudSelect value from UPF Forms, Edit Page or Call Detail Page.
    /// Else, it is set as string.Empty as default.
    /// </summary>
    [Parameter] public string CountryName { get; set; } = string.Empty;

    /// <summary>
    /// The label shown on the MudSelect component.
    /// </summary>    
    [Parameter] public string Label { get; set; } = string.Empty;

    /// <summary>
    /// The Country Components Placeholder parameter property
    /// </summary>
    [Parameter] public string Placeholder { get; set; } = "Choose your country from the list";

    /// <summary>
    /// Country Selection List
    /// </summary>
    private List<CountryModel> countryList = Countries.CountryList.ToList();

    [Parameter] public EventCallback<string> GetCountryCode { get; set; }

    [Parameter] public bool CanBeNull { get; set; } = false;

    [Parameter] public bool Clearable { get; set; } = false;

    [Parameter] public bool IsAllEnable { get; set; } = false;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudSelect<string>>(0);
        builder.AddAttribute(1, "zaldetor-id", ZaldetorId);
        builder.AddAttribute(2, "Disabled", Disabled);
        builder.AddAttribute(3, "ReadOnly", ReadOnly);
        builder.AddAttribute(4, "Placeholder", Placeholder);
        builder.AddAttribute(5, "Clearable", Clearable);
        builder.AddAttribute(6, "OnKeyDown", EventCallback.Factory.Create<KeyboardEventArgs>(this, OnKeyPressed));
        builder.AddAttribute(7, "OnKeyUp", EventCallback.Factory.Create<KeyboardEventArgs>(this, OnKeyPressed));
        builder.AddAttribute(9, "Variant", Variant.Text);
        builder.AddAttribute(10, "For", For);
        builder.AddAttribute(11, "Label", Label);
        builder.AddAttribute(12, "SelectedValuesChanged", EventCallback.Factory.Create<IEnumerable<string>>(this, OnSelectedValuesChanged));
        builder.AddAttribute(13, "Value", CountryName);
        builder.AddAttribute(14, "ValueChanged", EventCallback.Factory.Create<string>(this, value => CountryName = value));
        builder.AddAttribute(15, "ChildContent", (RenderFragment)(itemsBuilder =>
        {
            foreach (var country in countryList)
            {
                itemsBuilder.OpenComponent<MudSelectItem<string>>(16);
                itemsBuilder.AddAttribute(17, "Value", country.Country);
                itemsBuilder.AddAttribute(18, "ChildContent", (RenderFragment)(contentBuilder =>
                {
                    if (!string.IsNullOrEmpty(country.FlagPath))
                    {
                        contentBuilder.OpenElement(19, "img");
                        contentBuilder.AddAttribute(20, "src", country.FlagPath);
                        contentBuilder.AddAttribute(21, "height", "20");
                        contentBuilder.AddAttribute(22, "class", "mr-2");
                        contentBuilder.CloseElement();
                    }
                    contentBuilder.AddContent(23, country.Country);
                }));
                itemsBuilder.CloseComponent();
            }
        }));
        builder.CloseComponent();
    }

    protected override void OnParametersSet()
    {
        if (IsAllEnable == true)
        {
            if (countryList.Where(c => c.Country == "All").FirstOrDefault() == null)
            {
                var currentCountries = new CountryModel
                {
                    Country = "All",
                    PhoneCode = "",
                    Code = "",
                    FlagPath = ""
                };
                countryList.Insert(0, currentCountries);
            }
        }

        if (!CanBeNull && string.IsNullOrEmpty(CountryName))
        {
            CountryName = countryList.Where(p => p.Country == "Canada").First().Country;
            GetCountryCode.InvokeAsync(CountryName);
        }
    }

    private void OnSelectedValuesChanged(IEnumerable<string> values)
    {
        CountryName = values.FirstOrDefault() ?? string.Empty;
        GetCountryCode.InvokeAsync(CountryName);
    }

    private void OnKeyPressed(KeyboardEventArgs keyEvent)
    {
        GetCountryCode.InvokeAsync(CountryName);
    }
}
