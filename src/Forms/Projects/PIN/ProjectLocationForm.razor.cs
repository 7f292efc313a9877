/*
 * Renders a project location address section as a MudBlazor grid built by hand in BuildRenderTree
 * instead of Razor markup. Each grid item holds a labelled text field or the country picker, and
 * every field writes straight into ProjectLocationInput through its ValueChanged callback. A
 * checkbox drives the useProjectOwnerAddress property, whose setter either copies
 * ProjectOwnerAddress into the model or blanks it, clears the captured text fields, notifies the
 * parent through GetUseProjectOwnerAddress and re-renders. The text field references are assigned
 * by reference capture during rendering, so toggling the checkbox assumes one render has already
 * happened.
 */
using System;
using System.Linq.Expressions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Zaldetor.Model.Misc;
using Zaldetor.Web.UI.Commons.Client.Forms.Projects.PIN.Model;
using MudBlazor;

namespace Zaldetor.Web.UI.Commons.Client.Forms.Projects.PIN
{
    public class ProjectLocationForm : ComponentBase
    {
        /// <summary>
        /// Invoked with no argument after every checkbox toggle, once the model already holds the
        /// new UseProjectOwnerAddress value and address fields.
        /// </summary>
        [Parameter] public EventCallback GetUseProjectOwnerAddress { get; set; }

        /// <summary>
        /// Filled in by the reference capture in AddAddressField; the checkbox setter uses them to
        /// reset and clear what each field shows.
        /// </summary>
        private MudTextField<string> PostalCode;
        private MudTextField<string> City;
        private MudTextField<string> State;
        private MudTextField<string> Line1;
        private MudTextField<string> Line2;

        /// <summary>
        /// The grid takes sequence numbers 0 and 1, and the items start at 10, 20, … 80; each item
        /// uses at most its start plus 3, so the ranges (10–13, 20–23, …) never overlap.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MudGrid>(0);
            builder.AddAttribute(1, "ChildContent", (RenderFragment)(grid =>
            {
                AddItem(grid, 10, null, AddHeader);
                AddItem(grid, 20, null, AddUseOwnerAddressCheck);
                AddItem(grid, 30, null, content => AddAddressField(content, "Address Line 1", "address_line_1_input", "Enter address line 1",
                    () => ProjectLocationInput.AddressLine1, ProjectLocationInput.AddressLine1,
                    value => ProjectLocationInput.AddressLine1 = value, "address_line1", field => Line1 = field));
                AddItem(grid, 40, null, content => AddAddressField(content, "Address Line 2", "address_line_2_input", "Enter address line 2",
                    () => ProjectLocationInput.AddressLine2, ProjectLocationInput.AddressLine2,
                    value => ProjectLocationInput.AddressLine2 = value, "address_line2", field => Line2 = field));
                AddItem(grid, 50, null, content => AddAddressField(content, "City", "city_input", "Enter your city",
                    () => ProjectLocationInput.City, ProjectLocationInput.City,
                    value => ProjectLocationInput.City = value, "address_city", field => City = field));
                AddItem(grid, 60, null, content => AddAddressField(content, "State/Province", "state_input", "Enter your state or province",
                    () => ProjectLocationInput.State, ProjectLocationInput.State,
                    value => ProjectLocationInput.State = value, "address_state", field => State = field));
                // Only the country item gets the extra "mb-4" class, so only it passes a non-null
                // cssClass.
                AddItem(grid, 70, "mb-4", AddCountryField);
                // A null name means no "name" attribute is written for the postal code field.
                AddItem(grid, 80, null, content => AddAddressField(content, "ZIP/Postal Code", "postal_code_input", "Enter your ZIP/Postal Code",
                    () => ProjectLocationInput.PostalCode, ProjectLocationInput.PostalCode,
                    value => ProjectLocationInput.PostalCode = value, null, field => PostalCode = field));
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Every item spans all 12 columns at the lg breakpoint. Each attribute keeps a fixed
        /// offset even when Class is skipped, so for sequence 70 the item is 70, lg is 71, Class is
        /// 72 and ChildContent is 73.
        /// </summary>
        private static void AddItem(RenderTreeBuilder builder, int sequence, string cssClass, RenderFragment content)
        {
            builder.OpenComponent<MudItem>(sequence);
            builder.AddAttribute(sequence + 1, "lg", 12);
            if (cssClass != null)
            {
                builder.AddAttribute(sequence + 2, "Class", cssClass);
            }
            builder.AddAttribute(sequence + 3, "ChildContent", content);
            builder.CloseComponent();
        }

        /// <summary>
        /// Uses sequence and sequence + 1; callers pass 0, which is why the field after the label
        /// starts at 10.
        /// </summary>
        private static void AddLabel(RenderTreeBuilder builder, int sequence, string text)
        {
            builder.OpenComponent<MudText>(sequence);
            builder.AddAttribute(sequence + 1, "ChildContent", (RenderFragment)(label => label.AddContent(0, text)));
            builder.CloseComponent();
        }

        private static void AddHeader(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MudText>(0);
            builder.AddAttribute(1, "Typo", Typo.h5);
            builder.AddAttribute(2, "ChildContent", (RenderFragment)(title => title.AddMarkupContent(0, "<b>Project Location</b>")));
            builder.CloseComponent();
            builder.OpenComponent<MudText>(3);
            builder.AddAttribute(4, "Typo", Typo.subtitle1);
            builder.AddAttribute(5, "ChildContent", (RenderFragment)(subtitle => subtitle.AddContent(0, "Project location mailing address.")));
            builder.CloseComponent();
        }

        /// <summary>
        /// ValueChanged goes through the useProjectOwnerAddress setter, so ticking or unticking the
        /// box does the copy or clear work, not just the flag change.
        /// </summary>
        private void AddUseOwnerAddressCheck(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MudCheckBox<bool>>(0);
            builder.AddAttribute(1, "id", "use_project_owner_address_check");
            builder.AddAttribute(2, "Class", "w-max-content");
            builder.AddAttribute(3, "Disabled", !IsEditable);
            builder.AddAttribute(4, "For", (Expression<Func<bool>>)(() => useProjectOwnerAddress));
            builder.AddAttribute(5, "Color", Color.Primary);
            builder.AddAttribute(6, "Value", useProjectOwnerAddress);
            builder.AddAttribute(7, "ValueChanged", EventCallback.Factory.Create<bool>(this, value => useProjectOwnerAddress = value));
            builder.AddAttribute(8, "ChildContent", (RenderFragment)(text => text.AddContent(0, "Same as previous address")));
            builder.CloseComponent();
        }

        /// <summary>
        /// Required is IsEditable &amp;&amp; !useProjectOwnerAddress and ReadOnly is !IsEditable ||
        /// useProjectOwnerAddress, which are exact opposites: a field is required exactly when the
        /// user can type in it. The value argument is the model value read when the grid content
        /// was built, and setValue writes typed text back to the model.
        /// </summary>
        private void AddAddressField(RenderTreeBuilder builder, string label, string id, string placeholder,
            Expression<Func<string>> field, string value, Action<string> setValue, string name, Action<MudTextField<string>> capture)
        {
            AddLabel(builder, 0, label);
            builder.OpenComponent<MudTextField<string>>(10);
            builder.AddAttribute(11, "id", id);
            builder.AddAttribute(12, "Placeholder", placeholder);
            builder.AddAttribute(13, "For", field);
            builder.AddAttribute(14, "Required", IsEditable && !useProjectOwnerAddress);
            builder.AddAttribute(15, "Variant", Variant.Text);
            if (name != null)
            {
                builder.AddAttribute(16, "name", name);
            }
            builder.AddAttribute(17, "ReadOnly", !IsEditable || useProjectOwnerAddress);
            builder.AddAttribute(18, "Value", value);
            builder.AddAttribute(19, "ValueChanged", EventCallback.Factory.Create<string>(this, setValue));
            // The captured component is cast to MudTextField<string> and handed to the caller's
            // lambda, which stores it in the matching private field.
            builder.AddComponentReferenceCapture(20, component => capture((MudTextField<string>)component));
            builder.CloseComponent();
        }

        /// <summary>
        /// The chosen country arrives through GetCountryCode, and the stored name is passed back as
        /// CountryName on the next render.
        /// </summary>
        private void AddCountryField(RenderTreeBuilder builder)
        {
            AddLabel(builder, 0, "Country");
            builder.OpenComponent<Zaldetor.Web.UI.Commons.Client.Input.Country>(10);
            builder.AddAttribute(11, "GetCountryCode", EventCallback.Factory.Create<string>(this, GetCountryCode));
            builder.AddAttribute(12, "CountryName", ProjectLocationInput.Country);
            builder.AddAttribute(13, "For", (Expression<Func<string>>)(() => ProjectLocationInput.Country));
            builder.AddAttribute(14, "ReadOnly", !IsEditable || useProjectOwnerAddress);
            builder.CloseComponent();
        }

        /// <summary>
        /// The flag lives in the model rather than the component, so the parent sees the checkbox
        /// state through ProjectLocationInput.
        /// </summary>
        private bool useProjectOwnerAddress
        {
            get => ProjectLocationInput.UseProjectOwnerAddress;
            set
            {
                ProjectLocationInput.UseProjectOwnerAddress = value;
                // For each text field, the component is reset and cleared before the owner's value
                // is assigned to the model. Country has no captured component, so it is only
                // copied.
                if (value)
                {
                    Line1.ResetAsync();
                    Line1.Clear();
                    ProjectLocationInput.AddressLine1 = ProjectOwnerAddress.Line1;
                    Line2.ResetAsync();
                    Line2.Clear();
                    ProjectLocationInput.AddressLine2 = ProjectOwnerAddress.Line2;
                    City.ResetAsync();
                    City.Clear();
                    ProjectLocationInput.City = ProjectOwnerAddress.City;
                    State.ResetAsync();
                    State.Clear();
                    ProjectLocationInput.State = ProjectOwnerAddress.State;
                    ProjectLocationInput.Country = ProjectOwnerAddress.Country;
                    PostalCode.ResetAsync();
                    PostalCode.Clear();
                    ProjectLocationInput.PostalCode = ProjectOwnerAddress.PostalCode;
                }
                else
                {
                    // On untick, each text value is set to an empty string and its field is reset
                    // and cleared; Country keeps whatever value it last had.
                    ProjectLocationInput.AddressLine1 = "";
                    Line1.ResetAsync();
                    Line1.Clear();
                    ProjectLocationInput.AddressLine2 = "";
                    Line2.ResetAsync();
                    Line2.Clear();
                    ProjectLocationInput.City = "";
                    City.ResetAsync();
                    City.Clear();
                    ProjectLocationInput.State = "";
                    State.ResetAsync();
                    State.Clear();
                    ProjectLocationInput.PostalCode = "";
                    PostalCode.ResetAsync();
                    PostalCode.Clear();
                }
                // The parent is told only after the model has been updated, and StateHasChanged
                // then re-renders with the new values and the new ReadOnly and Required flags.
                GetUseProjectOwnerAddress.InvokeAsync();
                StateHasChanged();
            }
        }
        /// <summary>
        /// Stores whatever string the Country component sends, then re-renders so the picker
        /// receives it back as CountryName.
        /// </summary>
        public void GetCountryCode(string value)
        {
            ProjectLocationInput.Country = value;
            StateHasChanged();
        }
        [Parameter]
        public string Status { get; set; } = string.Empty;
        /// <summary>
        /// Defaults to true; when false, the checkbox is disabled and every field is read-only and
        /// not required.
        /// </summary>
        [Parameter]
        public bool IsEditable { get; set; } = true;

        /// <summary>
        /// Every field edit and the checkbox flag are written into this instance.
        /// </summary>
        [Parameter]
        public ProjectLocationFormModel ProjectLocationInput { get; set; } = new();
        /// <summary>
        /// Read only when the box is ticked, so later changes to this address reach the model only
        /// if the box is unticked and ticked again.
        /// </summary>
        [Parameter]
        public Address ProjectOwnerAddress { get; set; } = new();
    }
}
