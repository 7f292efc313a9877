/*
 * Renders an editable or read-only project owner form as a Blazor component built by hand in
 * BuildRenderTree: a MudGrid of items, each holding a caption and an input bound to
 * ProjectOwnerInput. Plain text fields write straight into the model through setter lambdas. The
 * PhoneNumber and Country child components report changes back through GetContactPhone, GetCode
 * and GetCountryCode, which keep the model's Country and CountryCode consistent with each other.
 * IsEditable switches every input between clearable and read-only.
 */
using Zaldetor.Web.UI.Commons.Client.Forms.Projects.PIN.Constants;
using Zaldetor.Web.UI.Commons.Client.Forms.Projects.PIAF.Model;
using Zaldetor.Web.UI.Commons.Client.Input;
using Zaldetor.Web.UI.Shared.Model;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;
using System.Linq.Expressions;

namespace Zaldetor.Web.UI.Commons.Client.Forms.Projects.PIAF;

public class ProjectOwnerForm : ComponentBase
{
    [Parameter] public ProjectPartyLabel Label { get; set; } = new();
    [Parameter] public bool IsEditable { get; set; } = true;
    /// <summary>
    /// The model is mutated in place by the text fields and callbacks, so a parent that passes its
    /// own instance sees the edits without a separate change event.
    /// </summary>
    [Parameter] public ProjectOwnerFormModel ProjectOwnerInput { get; set; } = new();

    /// <summary>
    /// Assigned by the reference captures during rendering, so these stay null until the child
    /// components have rendered once.
    /// </summary>
    Country country;
    PhoneNumber phoneNumber;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Sequence numbers are hard-coded so the renderer can match frames across renders; each
        // nested RenderFragment restarts its own numbering at 0.
        builder.OpenComponent<MudGrid>(0);
        builder.AddAttribute(1, "ChildContent", (RenderFragment)(grid =>
        {
            BuildItem(grid, 0, item =>
            {
                item.OpenComponent<MudText>(0);
                item.AddAttribute(1, "Typo", Typo.h5);
                item.AddAttribute(2, "ChildContent", (RenderFragment)(title =>
                {
                    title.OpenElement(0, "b");
                    title.AddContent(1, Label.Title);
                    title.CloseElement();
                }));
                item.CloseComponent();
                // Continues at 3 because the first MudText and its attributes took 0 to 2 in this
                // fragment.
                item.OpenComponent<MudText>(3);
                item.AddAttribute(4, "Typo", Typo.subtitle1);
                item.AddAttribute(5, "Class", "mt-1");
                item.AddAttribute(6, "ChildContent", (RenderFragment)(description => description.AddContent(0, Label.Description)));
                item.CloseComponent();
            });

            // Items are spaced 10 apart because BuildItem uses sequence through sequence+4.
            BuildItem(grid, 10, item =>
            {
                BuildCaption(item, 0, "Full Name");
                // A field placed at 10 takes sequences 10 to 19 inside the item's fragment,
                // leaving 0 to 2 for the caption.
                BuildTextField(item, 10, "name_input", "Enter your name",
                    () => ProjectOwnerInput.Name, ProjectOwnerInput.Name, value => ProjectOwnerInput.Name = value);
            });

            BuildItem(grid, 20, item =>
            {
                BuildCaption(item, 0, "Phone Number");
                item.OpenComponent<PhoneNumber>(10);
                // The child reports phone and code edits through these callbacks instead of
                // two-way binding, so the handlers below decide how the model is updated.
                item.AddAttribute(11, "GetContactPhone", EventCallback.Factory.Create<string>(this, GetContactPhone));
                item.AddAttribute(12, "GetCode", EventCallback.Factory.Create<string>(this, GetCode));
                // This takes the combined string that GetCountryCode and GetCode store, the
                // country name followed by its phone code.
                item.AddAttribute(13, "CountryCode", ProjectOwnerInput.CountryCode);
                item.AddAttribute(14, "ForPhone", (Expression<Func<string>>)(() => ProjectOwnerInput.Phone));
                item.AddAttribute(15, "ForCode", (Expression<Func<string>>)(() => ProjectOwnerInput.CountryCode));
                item.AddAttribute(16, "Phone", ProjectOwnerInput.Phone);
                item.AddAttribute(17, "ReadOnly", !IsEditable);
                // Keeps a handle on the rendered PhoneNumber instance, replaced each time the
                // reference is captured again.
                item.AddComponentReferenceCapture(18, reference => phoneNumber = (PhoneNumber)reference);
                item.CloseComponent();
            });

            BuildItem(grid, 30, item =>
            {
                BuildCaption(item, 0, "Email");
                // The only text field given the optional CSS class, which BuildTextField emits
                // only when one is passed.
                BuildTextField(item, 10, "email_input", "Enter your email",
                    () => ProjectOwnerInput.Email, ProjectOwnerInput.Email, value => ProjectOwnerInput.Email = value,
                    "lowercase-email-input");
            });

            BuildItem(grid, 40, item =>
            {
                BuildCaption(item, 0, "Address Line 1");
                BuildTextField(item, 10, "address_line_1_input", "Enter address line 1",
                    () => ProjectOwnerInput.AddressLine1, ProjectOwnerInput.AddressLine1, value => ProjectOwnerInput.AddressLine1 = value);
            });

            BuildItem(grid, 50, item =>
            {
                BuildCaption(item, 0, "Address Line 2");
                BuildTextField(item, 10, "address_line_2_input", "Enter address line 2",
                    () => ProjectOwnerInput.AddressLine2, ProjectOwnerInput.AddressLine2, value => ProjectOwnerInput.AddressLine2 = value);
            });

            BuildItem(grid, 60, item =>
            {
                BuildCaption(item, 0, "City");
                BuildTextField(item, 10, "city_input", "Enter your city",
                    () => ProjectOwnerInput.City, ProjectOwnerInput.City, value => ProjectOwnerInput.City = value);
            });

            BuildItem(grid, 70, item =>
            {
                BuildCaption(item, 0, "State/Province");
                BuildTextField(item, 10, "state_input", "Enter your state or province",
                    () => ProjectOwnerInput.State, ProjectOwnerInput.State, value => ProjectOwnerInput.State = value);
            });

            BuildItem(grid, 80, item =>
            {
                BuildCaption(item, 0, "Country");
                item.OpenComponent<Country>(10);
                item.AddAttribute(11, "GetCountryCode", EventCallback.Factory.Create<string>(this, GetCountryCode));
                item.AddAttribute(12, "For", (Expression<Func<string>>)(() => ProjectOwnerInput.Country));
                item.AddAttribute(13, "CountryName", ProjectOwnerInput.Country);
                // Clearing is offered only while the form is editable, which matches how
                // BuildTextField handles its fields.
                item.AddAttribute(14, "Clearable", IsEditable);
                item.AddAttribute(15, "ReadOnly", !IsEditable);
                item.AddComponentReferenceCapture(16, reference => country = (Country)reference);
                item.CloseComponent();
            });

            BuildItem(grid, 90, item =>
            {
                BuildCaption(item, 0, "ZIP/Postal Code");
                BuildTextField(item, 10, "postal_code_input", "Enter your ZIP/Postal Code",
                    () => ProjectOwnerInput.PostalCode, ProjectOwnerInput.PostalCode, value => ProjectOwnerInput.PostalCode = value);
            });
        }));
        builder.CloseComponent();
    }

    private static void BuildItem(RenderTreeBuilder builder, int sequence, RenderFragment content)
    {
        builder.OpenComponent<MudItem>(sequence);
        // Sets the column widths on MudGrid's 12-column layout: 8 columns on large screens and
        // full width on medium and small ones.
        builder.AddAttribute(sequence + 1, "lg", 8);
        builder.AddAttribute(sequence + 2, "md", 12);
        builder.AddAttribute(sequence + 3, "sm", 12);
        builder.AddAttribute(sequence + 4, "ChildContent", content);
        builder.CloseComponent();
    }

    private static void BuildCaption(RenderTreeBuilder builder, int sequence, string text)
    {
        builder.OpenComponent<MudText>(sequence);
        builder.AddAttribute(sequence + 1, "Typo", Typo.subtitle1);
        builder.AddAttribute(sequence + 2, "ChildContent", (RenderFragment)(caption => caption.AddContent(0, text)));
        builder.CloseComponent();
    }

    /// <summary>
    /// Uses sequences sequence to sequence+9. The optional Class keeps its fixed slot at +5 even
    /// when skipped, so later attributes keep stable numbers.
    /// </summary>
    private void BuildTextField(RenderTreeBuilder builder, int sequence, string id, string placeholder,
        Expression<Func<string>> field, string value, Action<string> setValue, string? cssClass = null)
    {
        builder.OpenComponent<MudTextField<string>>(sequence);
        builder.AddAttribute(sequence + 1, "id", id);
        builder.AddAttribute(sequence + 2, "Placeholder", placeholder);
        builder.AddAttribute(sequence + 3, "Clearable", IsEditable);
        builder.AddAttribute(sequence + 4, "Variant", Variant.Text);
        if (cssClass != null)
        {
            builder.AddAttribute(sequence + 5, "Class", cssClass);
        }
        builder.AddAttribute(sequence + 6, "ReadOnly", !IsEditable);
        // The For expression lets the field find validation messages for the bound model property.
        builder.AddAttribute(sequence + 7, "For", field);
        builder.AddAttribute(sequence + 8, "Value", value);
        // Value and ValueChanged are passed separately. The setter runs inside an EventCallback,
        // which re-renders this component afterwards.
        builder.AddAttribute(sequence + 9, "ValueChanged", EventCallback.Factory.Create<string>(this, setValue));
        builder.CloseComponent();
    }

    /// <summary>
    /// Looks up value by exact country name and stores "name phonecode". For example "Canada" with
    /// PhoneCode "+1" gives "Canada +1". When no entry matches, CountryCode becomes empty while
    /// Country still takes value.
    /// </summary>
    public void GetCountryCode(string value)
    {
        ProjectOwnerInput.Country = value;
        ProjectOwnerInput.CountryCode = Countries.CountryList.Where(c => c.Country == value).Select(kv => $"{kv.Country} {kv.PhoneCode}").FirstOrDefault() ?? string.Empty;
        // Re-renders so the PhoneNumber child receives the new CountryCode.
        StateHasChanged();
    }

    public void GetContactPhone(string value)
    {
        ProjectOwnerInput.Phone = value;
        StateHasChanged();
    }

    /// <summary>
    /// Does the reverse of GetCountryCode: it takes the text before the first "+" and trims
    /// trailing spaces, so "Canada +1" gives "Canada". A value without "+" is kept whole apart from
    /// the trimming.
    /// </summary>
    public void GetCode(string value)
    {
        ProjectOwnerInput.CountryCode = value;
        ProjectOwnerInput.Country = value.Split("+").FirstOrDefault()?.TrimEnd() ?? string.Empty;
        // Re-renders so the Country child shows the name derived from the code.
        StateHasChanged();
    }
}
