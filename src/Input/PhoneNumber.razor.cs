/*
 * Renders a phone input as a two-column MudGrid, with a country-code select on the left and a
 * digits-only number field on the right. Select values are strings made of country name, a space
 * and phone code. The chosen string is reported through GetCode on selection, on key presses, and
 * when OnParametersSet fills in a default. The number is kept in Phone by two-way binding and is
 * reported through GetContactPhone when the field loses focus, preceded by GetIndex when Index is
 * nonzero.
 */
using Zaldetor.Web.UI.Shared.Model;
using Zaldetor.Web.UI;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;
using System.Linq.Expressions;

namespace Zaldetor.Web.UI.Commons.Client.Input
{
    public class PhoneNumber : ComponentBase
    {
        [Parameter]
        public string ZaldetorCountryId { get; set; } = "country_select";
        [Parameter]
        public string ZaldetorPhoneId { get; set; } = "phone_input";        
        [Parameter]
        public string CountryCode { get; set; } = "";
        [Parameter]
        public string PhonePlaceholder { get; set; } = "Enter your number";
        [Parameter]
        public bool ReadOnly { get; set; }
        [Parameter]
        public string Phone { get; set; } = "";
        [Parameter]
        public required Expression<Func<string>> ForCode { get; set; }
        [Parameter]
        public required Expression<Func<string>> ForPhone { get; set; }
        /// <summary>
        /// Position of this input among several. Zero means no position is reported, because
        /// GetPhone raises GetIndex only for nonzero values.
        /// </summary>
        [Parameter]
        public int Index { get; set; }

        /// <summary>
        /// Accepts only digit strings of one to ten characters, which matches the MaxLength of 10
        /// on the text field.
        /// </summary>
        private readonly MudBlazor.IMask phoneMask =  new MudBlazor.RegexMask("^[0-9]{1,10}$");
        /// <summary>
        /// Copied into a list once per component instance, and the select's items are built from
        /// this copy.
        /// </summary>
        private List<CountryModel> countryList = Countries.CountryList.ToList();

        [Parameter]
        public EventCallback<string> GetContactPhone { get; set; }
        [Parameter]
        public EventCallback<string> GetCode { get; set; }
        [Parameter]
        public EventCallback<int> GetIndex { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MudGrid>(0);
            builder.AddAttribute(1, "ChildContent", (RenderFragment)(gridBuilder =>
            {
                gridBuilder.OpenComponent<MudItem>(2);
                // lg 5 here and lg 7 below split the twelve-column row between the code select and
                // the number field on large screens.
                gridBuilder.AddAttribute(3, "lg", 5);
                gridBuilder.AddAttribute(4, "Class", "pr-0");
                gridBuilder.AddAttribute(5, "ChildContent", (RenderFragment)(codeBuilder =>
                {
                    codeBuilder.OpenComponent<MudSelect<string>>(6);
                    codeBuilder.AddAttribute(7, "zaldetor-id", ZaldetorCountryId);
                    codeBuilder.AddAttribute(8, "ReadOnly", ReadOnly);
                    codeBuilder.AddAttribute(9, "Placeholder", "Enter your number");
                    // Both key down and key up resend the current CountryCode to the parent
                    // without changing it.
                    codeBuilder.AddAttribute(10, "OnKeyDown", EventCallback.Factory.Create<KeyboardEventArgs>(this, OnKeyPressed));
                    codeBuilder.AddAttribute(11, "OnKeyUp", EventCallback.Factory.Create<KeyboardEventArgs>(this, OnKeyPressed));
                    codeBuilder.AddAttribute(13, "Variant", Variant.Text);
                    codeBuilder.AddAttribute(14, "For", ForCode);
                    // ValueChanged only stores the new value locally, while SelectedValuesChanged
                    // also notifies the parent through GetCode.
                    codeBuilder.AddAttribute(15, "SelectedValuesChanged", EventCallback.Factory.Create<IEnumerable<string>>(this, OnSelectedValuesChanged));
                    codeBuilder.AddAttribute(16, "Value", CountryCode);
                    codeBuilder.AddAttribute(17, "ValueChanged", EventCallback.Factory.Create<string>(this, value => CountryCode = value));
                    codeBuilder.AddAttribute(18, "ChildContent", (RenderFragment)(listBuilder =>
                    {
                        foreach (var country in countryList)
                        {
                            // Item value and displayed text are the same combined string, so
                            // CountryCode holds this whole string and not just the phone code.
                            string phoneCode = country.Country + " " + country.PhoneCode;
                            listBuilder.OpenComponent<MudSelectItem<string>>(19);
                            listBuilder.AddAttribute(20, "Value", phoneCode);
                            listBuilder.AddAttribute(21, "ChildContent", (RenderFragment)(itemBuilder =>
                            {
                                itemBuilder.OpenElement(22, "img");
                                itemBuilder.AddAttribute(23, "src", country.FlagPath);
                                itemBuilder.AddAttribute(24, "height", "20");
                                itemBuilder.AddAttribute(25, "class", "mr-2");
                                itemBuilder.CloseElement();
                                itemBuilder.AddContent(26, phoneCode);
                            }));
                            listBuilder.CloseComponent();
                        }
                    }));
                    codeBuilder.CloseComponent();
                }));
                gridBuilder.CloseComponent();
                gridBuilder.AddMarkupContent(27, "\r\n    ");
                gridBuilder.OpenComponent<MudItem>(28);
                gridBuilder.AddAttribute(29, "lg", 7);
                gridBuilder.AddAttribute(30, "Class", "pl-2");
                gridBuilder.AddAttribute(31, "ChildContent", (RenderFragment)(phoneBuilder =>
                {
                    phoneBuilder.OpenComponent<MudTextField<string>>(32);
                    phoneBuilder.AddAttribute(33, "zaldetor-id", ZaldetorPhoneId);
                    phoneBuilder.AddAttribute(34, "Mask", phoneMask);
                    phoneBuilder.AddAttribute(35, "Placeholder", PhonePlaceholder);
                    // GetPhone runs only on blur, so the parent sees the number after the user
                    // leaves the field, not on each keystroke.
                    phoneBuilder.AddAttribute(36, "OnBlur", EventCallback.Factory.Create<FocusEventArgs>(this, GetPhone));
                    phoneBuilder.AddAttribute(37, "MaxLength", 10);
                    phoneBuilder.AddAttribute(38, "Variant", Variant.Text);
                    phoneBuilder.AddAttribute(39, "For", ForPhone);
                    phoneBuilder.AddAttribute(40, "Clearable", !ReadOnly);
                    phoneBuilder.AddAttribute(41, "ReadOnly", ReadOnly);
                    phoneBuilder.AddAttribute(42, "Value", Phone);
                    phoneBuilder.AddAttribute(43, "ValueChanged", EventCallback.Factory.Create<string>(this, value => Phone = value));
                    phoneBuilder.CloseComponent();
                }));
                gridBuilder.CloseComponent();
            }));
            builder.CloseComponent();
        }

        protected override void OnParametersSet()
        {

            // Runs on every parameter update. When the parent supplies no code, the first entry
            // whose combined string contains Canada becomes the default and is sent through
            // GetCode; First throws if no entry matches.
            if(string.IsNullOrEmpty(CountryCode))
            {
                CountryCode = Countries.CountryList.Select(p => p.Country + " " + p.PhoneCode).Where(c=>c.Contains("Canada")).First();
                GetCode.InvokeAsync(CountryCode);

            }
        }
        private void OnSelectedValuesChanged(IEnumerable<string> values)
        {
            // The select has a single value, so the first entry is the choice. An empty selection
            // sets an empty code, which OnParametersSet replaces with the default if the parent
            // passes it back.
            CountryCode = values.FirstOrDefault() ?? string.Empty;
            
            GetCode.InvokeAsync(CountryCode);
        }
        private void OnKeyPressed(KeyboardEventArgs keyEvent)
        {
            GetCode.InvokeAsync(CountryCode);
        }
        public void GetPhone()
        {
            // The index is raised first and the phone second.
            if (Index != 0)
            {
                GetIndex.InvokeAsync(Index);
            }
            GetContactPhone.InvokeAsync(Phone);
        }
    }
}
