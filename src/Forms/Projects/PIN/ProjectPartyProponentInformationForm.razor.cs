/*
 * Renders a MudBlazor form for one project party's contact details. The form is built by hand in
 * BuildRenderTree rather than from markup, and every edit is written straight into the bound
 * ProjectPartyInformationFormModel parameter. Optional sections appear or disappear according to
 * the component's parameters and the model's flags: a heading, a "can be empty" checkbox, an
 * auditor picker, entity fields, and a government-id upload with a download button. The phone and
 * country child components report back through GetContactPhone, GetCode and GetCountryCode, which
 * keep Country and CountryCode in step. The auditor path runs SearchAuditor, which reloads and
 * caches the auditor list through MediatR, then GetAuditor, which copies the chosen auditor into
 * the model and raises OnAuditorSelected.
 */
using Zaldetor.CosmosDB.Extensions;
using Zaldetor.Model.Users;
using Zaldetor.Web.UI.Commons.Client.BrowserTime;
using Zaldetor.Web.UI.Commons.Client.Forms.Projects.PIN.Constants;
using Zaldetor.Web.UI.Commons.Client.Forms.Projects.PIN.Model;
using Zaldetor.Web.UI.Commons.Client.Input;
using Zaldetor.Web.UI.Commons.Client.Shared.Misc;
using Zaldetor.Web.UI.Commons.Client.Validation;
using Zaldetor.Web.UI.Shared.Model;
using Zaldetor.Web.UI.Shared.Responses;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace Zaldetor.Web.UI.Commons.Client.Forms.Projects.PIN
{
    public class ProjectPartyProponentInformationForm : ComponentBase
    {
        [Parameter]
        public EventCallback OnDownloadGovernmentalId { get; set; }

        [Parameter]
        public bool CanBeEmpty { get; set; }

        [Parameter]
        public bool ShowAuditor { get; set; }

        [Parameter]
        public bool IsEditableAuditor { get; set; }

        [Parameter]
        public EventCallback<DropdownOptionViewModel> OnAuditorSelected { get; set; }

        /// <summary>
        /// Builds the auditor prompt from the text after the last "Project" in Label.Title, trimmed
        /// at the start. For "Project Verifier", Split gives "" and " Verifier", and the result is
        /// "Select the Verifier". Titles without "Project" are used whole. The check is
        /// case-sensitive, so "project verifier" is not split.
        /// </summary>
        private string GetAuditorText()
        {
            string label = string.Empty;
            if(Label.Title.Contains("Project"))
            {
                label = Label.Title.Split("Project").LastOrDefault() ?? string.Empty;
                label = label.TrimStart();

            }
            else
            {
                label = Label.Title;
            }
            return $"Select the {label}";
        }

        /// <summary>
        /// Callback from the Country component. It stores the country name, then looks for the
        /// first CountryList entry whose Country equals it exactly and builds "Country PhoneCode".
        /// An entry "X" with code "+1" gives "X +1", which is the same shape GetCode splits on "+".
        /// If nothing matches, CountryCode keeps its previous value.
        /// </summary>
        public void GetCountryCode(string value)
        {
            ProjectPartyInformationInput.Country = value;
            string code = Zaldetor.Web.UI.Shared.Model.Countries.CountryList.Where(c => c.Country == value).Select(kv => kv.Country + " " + kv.PhoneCode).FirstOrDefault();
            if (!string.IsNullOrEmpty(code))
            {
                ProjectPartyInformationInput.CountryCode = code;
            }
            // Re-renders so the phone field receives the new CountryCode attribute.
            this.StateHasChanged();
        }
        public void GetContactPhone(string value)
        {
            ProjectPartyInformationInput.Phone = value;
            this.StateHasChanged();
        }
        /// <summary>
        /// Inverse of GetCountryCode: the country is the text before the first "+", trimmed at the
        /// end, so "X +1" gives "X". A value with no "+" becomes the country as a whole, minus
        /// trailing spaces.
        /// </summary>
        public void GetCode(string value)
        {
            ProjectPartyInformationInput.CountryCode = value;
            ProjectPartyInformationInput.Country = (value.Split("+").FirstOrDefault() ?? string.Empty).TrimEnd();
            this.StateHasChanged();
        }

        [Parameter]
        public string Status { get; set; } = string.Empty;

        [Parameter]
        public ProjectPartyLabel Label { get; set; } = new ProjectPartyLabel();

        [Parameter]
        public bool IsEditable { get; set; } = true;

        [Parameter]
        public bool NeedsGovernmentId { get; set; } = true;

        [Parameter]
        public string CanBeEmptyText { get; set; } = "Currently Not Applicable";

        [Parameter]
        public ProjectPartyInformationFormModel ProjectPartyInformationInput { get; set; } = new ProjectPartyInformationFormModel();

        /// <summary>
        /// Replaced by the captured component reference during render; it is kept so OnFilesChanged
        /// can clear a rejected selection.
        /// </summary>
        private FileUpload fileUpload = new FileUpload();

        /// <summary>
        /// Wired to both the add and the remove events of the upload. A non-empty list is validated
        /// for one file, the PDF content type and the limit of 10 named in the message. An empty
        /// list clears GovernmentId.
        /// </summary>
        private void OnFilesChanged(List<IBrowserFile> files)
        {
            if (files.Count() > 0)
            {
                try
                {
                    FileValidator.Validate(files, 1, new[] { "application/pdf" }, 10);
                }
                catch
                {
                    Toaster.Add("The government id is required and should be a single .pdf file that does not exceed 10MB.", Severity.Normal);
                    fileUpload.Clear(files);

                    return;
                }

                // Only the first file is stored; validation has already limited the list to one.
                ProjectPartyInformationInput.GovernmentId = files[0];
            }
            else
            {
                ProjectPartyInformationInput.GovernmentId = null;
            }
        }

        /// <summary>
        /// The download itself is left to the parent through the callback; this component only
        /// forwards the click.
        /// </summary>
        public async Task DownloadGovernmentId()
        {
            await OnDownloadGovernmentalId.InvokeAsync();
        }

        /// <summary>
        /// Filled by SearchAuditor on each successful search. GetAuditor can only match auditors
        /// from the most recent load, so it finds nothing before the first search.
        /// </summary>
        private List<Zaldetor.Model.Users.Auditor> auditors = new List<Zaldetor.Model.Users.Auditor>();
        /// <summary>
        /// Holds the autocomplete text in the "Name - Email" form produced by SearchAuditor, or the
        /// raw typed text via ValueChanged.
        /// </summary>
        private string auditorName = string.Empty;
        /// <summary>
        /// Runs on blur of the autocomplete and after an exact match in SearchAuditor. An empty
        /// selection does nothing.
        /// </summary>
        public async Task GetAuditor()
        {
            if (string.IsNullOrEmpty(auditorName))
            {
                return;
            }

            // Splits the text on " - ": the first segment is the name and the last is the email,
            // both trimmed. "Alpha Unit - box" gives name "Alpha Unit" and email "box". Both must
            // equal a cached auditor's values exactly, case included.
            Zaldetor.Model.Users.Auditor? auditor = auditors.Where(pm => pm.Name == (auditorName.Split(" - ").FirstOrDefault() ?? string.Empty).Trim() && pm.Email == (auditorName.Split(" - ").LastOrDefault() ?? string.Empty).Trim()).FirstOrDefault();

            // With no match the model is left untouched and OnAuditorSelected is not raised.
            if (auditor != null)
            {
                ProjectPartyInformationInput.Name = (auditor as User).Name;
                ProjectPartyInformationInput.Email = (auditor as User).Email;
                // The stored phone is split into the country-code text and the local number,
                // matching the two values the PhoneNumber component is bound to.
                ProjectPartyInformationInput.CountryCode = (auditor as User).Phone.GetPhoneCountryCodeWithCountry();
                ProjectPartyInformationInput.Phone = (auditor as User).Phone.GetPhoneNumerWithoutCountryCode();
                ProjectPartyInformationInput.AddressLine1 = auditor.Address.Line1;
                ProjectPartyInformationInput.AddressLine2 = auditor.Address.Line2;
                ProjectPartyInformationInput.City = auditor.Address.City;
                ProjectPartyInformationInput.State = auditor.Address.State;
                ProjectPartyInformationInput.Country = auditor.Address.Country;
                ProjectPartyInformationInput.PostalCode = auditor.Address.PostalCode;
                // Tells the parent which auditor was chosen, using the user Id as the key and the
                // name as the display text.
                await OnAuditorSelected.InvokeAsync(new DropdownOptionViewModel { Key = (auditor as User).Id, Text = (auditor as User).Name });
            }
        }

        /// <summary>
        /// Autocomplete search function. Every call sends a fresh GetAuditorsRequestCommand, so the
        /// list is reloaded on each search rather than once.
        /// </summary>
        private async Task<IEnumerable<string>> SearchAuditor(string value)
        {
            var response = await Mediatr.Send(new Commands.GetAuditorsRequestCommand());

            // On a failed response the dropdown is empty and the previous cache stays in place.
            if (!response.Data.IsSuccess)
            {
                return new List<string>();
            }

            auditors = response.Data.Users;

            var values = auditors.Select(pm => pm.Name + " - " + pm.Email).ToArray();
            // An empty query lists every auditor.
            if (string.IsNullOrEmpty(value))
            {
                return values;
            }

            // The filter is a case-insensitive substring match against the whole "Name - Email"
            // text, so typing part of an email also finds the entry.
            var data = values.Where(x => x.Contains(value, StringComparison.InvariantCultureIgnoreCase));
            // An exact case-insensitive match replaces auditorName with the option's own casing
            // and fills the form at once. Otherwise auditorName is reset to empty, so a later blur
            // does nothing until a full option is chosen.
            auditorName = values.FirstOrDefault(x => string.Equals(x, value, StringComparison.InvariantCultureIgnoreCase)) ?? string.Empty;
            if (!string.IsNullOrEmpty(auditorName))
            {
                await GetAuditor();
            }
            return data;
        }

        [Inject] private MediatR.IMediator Mediatr { get; set; } = default!;
        [Inject] private ISnackbar Toaster { get; set; } = default!;
        /// <summary>
        /// Component references captured in BuildGridContent through AddComponentReferenceCapture.
        /// </summary>
        private Country country = default!;
        private PhoneNumber phoneNumber = default!;

        /// <summary>
        /// The whole form is a single MudGrid whose child content is produced by BuildGridContent
        /// on each render.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MudGrid>(0);
            builder.AddAttribute(1, "ChildContent", (RenderFragment)BuildGridContent);
            builder.CloseComponent();
        }

        /// <summary>
        /// Each section is one full-width MudItem. Sequence numbers are fixed per call site so
        /// Blazor's diff can match conditional sections across renders; the on-screen order follows
        /// code order, which is why the auditor item uses 18 yet appears third.
        /// </summary>
        private void BuildGridContent(RenderTreeBuilder builder)
        {
            if (!string.IsNullOrEmpty(Label.Title))
            {
                AddItem(builder, 2, item =>
                {
                    item.OpenComponent<MudText>(0);
                    item.AddAttribute(1, "Typo", Typo.h5);
                    item.AddAttribute(2, "ChildContent", (RenderFragment)(text =>
                    {
                        text.OpenElement(0, "b");
                        text.AddContent(1, Label.Title);
                        text.CloseElement();
                    }));
                    item.CloseComponent();
                    AddText(item, 3, Typo.subtitle1, Label.Description, "mt-1");
                });
            }

            if (CanBeEmpty)
            {
                // The Empty flag is only stored here; no other field in this form is hidden or
                // disabled by it.
                AddItem(builder, 3, item => AddCheckBoxRow(item, "empty_check", () => ProjectPartyInformationInput.Empty, ProjectPartyInformationInput.Empty, value => ProjectPartyInformationInput.Empty = value, CanBeEmptyText));
            }

            if (ShowAuditor)
            {
                // The autocomplete keeps its own text in auditorName through Value and
                // ValueChanged. CoerceText makes it settle on a listed option, and OnBlur runs
                // GetAuditor so picking an option fills the fields. Its editability follows
                // IsEditableAuditor, not IsEditable.
                AddItem(builder, 18, item =>
                {
                    AddText(item, 0, Typo.subtitle1, $"{GetAuditorText()} from the existing auditors", "mt-4");
                    item.OpenComponent<MudAutocomplete<string>>(1);
                    item.AddAttribute(2, "zaldetor-id", "auditor_name_select");
                    item.AddAttribute(3, "Placeholder", GetAuditorText());
                    item.AddAttribute(4, "ReadOnly", !IsEditableAuditor);
                    item.AddAttribute(5, "CoerceText", true);
                    item.AddAttribute(6, "OnBlur", EventCallback.Factory.Create<FocusEventArgs>(this, GetAuditor));
                    // Adapts SearchAuditor to the signature MudAutocomplete expects; the
                    // cancellation token is not passed on.
                    item.AddAttribute(7, "SearchFunc", new Func<string, CancellationToken, Task<IEnumerable<string>>>((value, _) => SearchAuditor(value)));
                    item.AddAttribute(8, "Variant", Variant.Text);
                    item.AddAttribute(9, "Value", auditorName);
                    item.AddAttribute(10, "ValueChanged", EventCallback.Factory.Create<string>(this, (string value) => auditorName = value));
                    item.CloseComponent();
                });
            }

            AddItem(builder, 4, item => AddCheckBoxRow(item, "entity_check", () => ProjectPartyInformationInput.Entity, ProjectPartyInformationInput.Entity, value => ProjectPartyInformationInput.Entity = value, "Is an entity"));

            // Entity fields render only while Entity is true. Ticking the checkbox changes the
            // model and re-renders, which shows or hides them.
            if (ProjectPartyInformationInput.Entity)
            {
                AddItem(builder, 5, item =>
                {
                    AddText(item, 0, Typo.subtitle1, "Entity Name");
                    AddTextField(item, 1, "entity_name_input", "Enter the entity name", () => ProjectPartyInformationInput.EntityName, ProjectPartyInformationInput.EntityName, value => ProjectPartyInformationInput.EntityName = value);
                });
                AddItem(builder, 6, item =>
                {
                    AddText(item, 0, Typo.subtitle1, "Business Number (EN/BN/ABN)");
                    AddTextField(item, 1, "business_number_input", "Enter the business number (EN/BN/ABN)", () => ProjectPartyInformationInput.BusinessNumber, ProjectPartyInformationInput.BusinessNumber, value => ProjectPartyInformationInput.BusinessNumber = value);
                });
            }

            AddItem(builder, 7, item =>
            {
                string label = string.Empty;
                // The suffix is added only when the title contains the exact phrase "Project
                // Proponent"; otherwise the label is "Full Name " with a trailing space.
                if (Label.Title.Contains("Project Proponent"))
                {
                    label = "(Project Proponent)";
                }
                AddText(item, 0, Typo.subtitle1, "Full Name " + label);
                AddTextField(item, 1, "name_input", "Enter full name", () => ProjectPartyInformationInput.Name, ProjectPartyInformationInput.Name, value => ProjectPartyInformationInput.Name = value);
            });

            AddItem(builder, 8, item =>
            {
                AddText(item, 0, Typo.subtitle1, "Phone Number");
                // The phone component gets both current values for display and expressions for
                // validation messages. Edits come back through GetContactPhone and GetCode.
                item.OpenComponent<PhoneNumber>(1);
                item.AddAttribute(2, "GetContactPhone", EventCallback.Factory.Create<string>(this, GetContactPhone));
                item.AddAttribute(3, "GetCode", EventCallback.Factory.Create<string>(this, GetCode));
                item.AddAttribute(4, "CountryCode", ProjectPartyInformationInput.CountryCode);
                item.AddAttribute(5, "ForPhone", (Expression<Func<string>>)(() => ProjectPartyInformationInput.Phone));
                item.AddAttribute(6, "ForCode", (Expression<Func<string>>)(() => ProjectPartyInformationInput.CountryCode));
                item.AddAttribute(7, "Phone", ProjectPartyInformationInput.Phone);
                item.AddAttribute(8, "ReadOnly", !IsEditable);
                item.AddComponentReferenceCapture(9, component => phoneNumber = (PhoneNumber)component);
                item.CloseComponent();
            });

            AddItem(builder, 9, item =>
            {
                AddText(item, 0, Typo.subtitle1, "Email");
                // The extra class is the only difference from the other text fields and applies
                // only to this input.
                AddTextField(item, 1, "email_input", "Enter your email", () => ProjectPartyInformationInput.Email, ProjectPartyInformationInput.Email, value => ProjectPartyInformationInput.Email = value, "lowercase-email-input");
            });

            if (NeedsGovernmentId)
            {
                AddItem(builder, 10, item =>
                {
                    AddText(item, 0, Typo.subtitle1, "Government ID");
                    AddText(item, 1, Typo.subtitle2, "Government ID, combined into single .pdf file.");
                    item.OpenComponent<FileUpload>(2);
                    item.AddAttribute(3, "ZaldetorId", "government_id_file_input");
                    // The upload is required only while no GovernmentIdPath is stored, so a
                    // previously uploaded file satisfies the requirement and a new file is
                    // optional.
                    item.AddAttribute(4, "Required", string.IsNullOrEmpty(ProjectPartyInformationInput.GovernmentIdPath));
                    item.AddAttribute(5, "RequiredError", "The government id is required and should be a single .pdf file that does not exceed 10MB.");
                    item.AddAttribute(6, "IsFileUploadVisible", IsEditable);
                    item.AddAttribute(7, "ReadOnly", !IsEditable);
                    item.AddAttribute(8, "Text", "Drop the Government ID here (.pdf)");
                    item.AddAttribute(9, "OnFilesRemoveChanged", EventCallback.Factory.Create<List<IBrowserFile>>(this, OnFilesChanged));
                    // The same handler serves both events, so removing the file sets GovernmentId
                    // to null.
                    item.AddAttribute(10, "OnFilesChanged", EventCallback.Factory.Create<List<IBrowserFile>>(this, OnFilesChanged));
                    item.AddComponentReferenceCapture(11, component => fileUpload = (FileUpload)component);
                    item.CloseComponent();
                });

                // The download button and the upload time appear only when a stored file exists.
                if (!string.IsNullOrEmpty(ProjectPartyInformationInput.GovernmentIdPath))
                {
                    AddItem(builder, 11, item =>
                    {
                        item.OpenComponent<LoadingButton>(0);
                        item.AddAttribute(1, "ShowIcon", true);
                        item.AddAttribute(2, "Icon", "<g><path d=\"M0,0h24v24H0V0z\" fill=\"none\"/></g><g><path d=\"M18,2h-8L4,8v12c0,1.1,0.9,2,2,2h12c1.1,0,2-0.9,2-2V4C20,2.9,19.1,2,18,2z M12,17l-4-4h3V9.02L13,9v4h3L12,17z\"/></g>");
                        item.AddAttribute(3, "ButtonType", ButtonType.Button);
                        item.AddAttribute(4, "Variant", Variant.Filled);
                        item.AddAttribute(5, "Color", Color.Primary);
                        item.AddAttribute(6, "OnClick", EventCallback.Factory.Create<string>(this, DownloadGovernmentId));
                        item.AddAttribute(7, "Text", "Download Government Id");
                        item.AddAttribute(8, "LoadingText", "Downloading Government Id");
                        item.CloseComponent();

                        item.OpenComponent<MudText>(9);
                        item.AddAttribute(10, "Typo", Typo.subtitle2);
                        item.AddAttribute(11, "Class", "font-italic color-custom mt-2");
                        item.AddAttribute(12, "ChildContent", (RenderFragment)(text =>
                        {
                            text.AddContent(0, "Last Updated At: ");
                            text.OpenComponent<ToLocal>(1);
                            // The stored upload time is converted with ToLocalDateTime and shown
                            // through the ToLocal component.
                            text.AddAttribute(2, "DateTime", ProjectPartyInformationInput.GovernmentIdUploadedAt.ToLocalDateTime());
                            text.CloseComponent();
                        }));
                        item.CloseComponent();
                    });
                }
            }

            AddItem(builder, 12, item =>
            {
                AddText(item, 0, Typo.subtitle1, "Address Line 1");
                AddTextField(item, 1, "address_line_1_input", "Enter address line 1", () => ProjectPartyInformationInput.AddressLine1, ProjectPartyInformationInput.AddressLine1, value => ProjectPartyInformationInput.AddressLine1 = value);
            });

            AddItem(builder, 13, item =>
            {
                AddText(item, 0, Typo.subtitle1, "Address Line 2");
                AddTextField(item, 1, "address_line_2_input", "Enter address line 2", () => ProjectPartyInformationInput.AddressLine2, ProjectPartyInformationInput.AddressLine2, value => ProjectPartyInformationInput.AddressLine2 = value);
            });

            AddItem(builder, 14, item =>
            {
                AddText(item, 0, Typo.subtitle1, "City");
                AddTextField(item, 1, "city_input", "Enter your city", () => ProjectPartyInformationInput.City, ProjectPartyInformationInput.City, value => ProjectPartyInformationInput.City = value);
            });

            AddItem(builder, 15, item =>
            {
                AddText(item, 0, Typo.subtitle1, "State/Province");
                AddTextField(item, 1, "state_input", "Enter your state or province", () => ProjectPartyInformationInput.State, ProjectPartyInformationInput.State, value => ProjectPartyInformationInput.State = value);
            });

            AddItem(builder, 16, item =>
            {
                AddText(item, 0, Typo.subtitle1, "Country");
                // Country changes flow through GetCountryCode, which also updates CountryCode and
                // so the phone field's prefix.
                item.OpenComponent<Country>(1);
                item.AddAttribute(2, "GetCountryCode", EventCallback.Factory.Create<string>(this, GetCountryCode));
                item.AddAttribute(3, "For", (Expression<Func<string>>)(() => ProjectPartyInformationInput.Country));
                item.AddAttribute(4, "CountryName", ProjectPartyInformationInput.Country);
                item.AddAttribute(5, "ReadOnly", !IsEditable);
                item.AddComponentReferenceCapture(6, component => country = (Country)component);
                item.CloseComponent();
            });

            AddItem(builder, 17, item =>
            {
                AddText(item, 0, Typo.subtitle1, "ZIP/Postal Code");
                AddTextField(item, 1, "postal_code_input", "Enter your ZIP/Postal Code", () => ProjectPartyInformationInput.PostalCode, ProjectPartyInformationInput.PostalCode, value => ProjectPartyInformationInput.PostalCode = value);
            });
        }

        /// <summary>
        /// Wraps a section in a MudItem with lg set to 12, so each section takes a full grid row on
        /// large screens.
        /// </summary>
        private static void AddItem(RenderTreeBuilder builder, int sequence, RenderFragment content)
        {
            builder.OpenComponent<MudItem>(sequence);
            builder.AddAttribute(0, "lg", 12);
            builder.AddAttribute(1, "ChildContent", content);
            builder.CloseComponent();
        }

        /// <summary>
        /// Typo and class are optional. When null they are not set, so MudText keeps its own
        /// defaults, as the checkbox label relies on.
        /// </summary>
        private static void AddText(RenderTreeBuilder builder, int sequence, Typo? typo, string text, string? cssClass = null)
        {
            builder.OpenComponent<MudText>(sequence);
            if (typo.HasValue)
            {
                builder.AddAttribute(0, "Typo", typo.Value);
            }
            if (cssClass != null)
            {
                builder.AddAttribute(1, "Class", cssClass);
            }
            builder.AddAttribute(2, "ChildContent", (RenderFragment)(content => content.AddContent(0, text)));
            builder.CloseComponent();
        }

        /// <summary>
        /// Shared builder for the plain text inputs. Required and ReadOnly both follow IsEditable,
        /// so a read-only form never reports empty fields as missing. Edits go straight to the
        /// model through setValue.
        /// </summary>
        private void AddTextField(RenderTreeBuilder builder, int sequence, string id, string placeholder, Expression<Func<string>> field, string value, Action<string> setValue, string? cssClass = null)
        {
            builder.OpenComponent<MudTextField<string>>(sequence);
            builder.AddAttribute(0, "id", id);
            if (cssClass != null)
            {
                builder.AddAttribute(1, "Class", cssClass);
            }
            builder.AddAttribute(2, "Placeholder", placeholder);
            builder.AddAttribute(3, "Required", IsEditable);
            builder.AddAttribute(4, "Variant", Variant.Text);
            builder.AddAttribute(5, "ReadOnly", !IsEditable);
            builder.AddAttribute(6, "For", field);
            builder.AddAttribute(7, "Value", value);
            builder.AddAttribute(8, "ValueChanged", EventCallback.Factory.Create<string>(this, setValue));
            builder.CloseComponent();
        }

        /// <summary>
        /// Checkbox with its label beside it in a flex row. It is read-only only when both
        /// IsEditable and IsEditableAuditor are false, so a form that is editable for the auditor
        /// alone can still toggle Empty and Entity while its text fields stay read-only.
        /// </summary>
        private void AddCheckBoxRow(RenderTreeBuilder builder, string id, Expression<Func<bool>> field, bool value, Action<bool> setValue, string text)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "d-flex flex-row align-center");
            builder.OpenComponent<MudCheckBox<bool>>(2);
            builder.AddAttribute(3, "id", id);
            builder.AddAttribute(4, "Class", "w-max-content");
            builder.AddAttribute(5, "ReadOnly", !IsEditable && !IsEditableAuditor);
            builder.AddAttribute(6, "For", field);
            builder.AddAttribute(7, "Color", Color.Primary);
            builder.AddAttribute(8, "Value", value);
            builder.AddAttribute(9, "ValueChanged", EventCallback.Factory.Create<bool>(this, setValue));
            builder.CloseComponent();
            AddText(builder, 10, null, text);
            builder.CloseElement();
        }
    }
}
