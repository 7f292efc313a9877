/*
 * Renders a contractor office as a MudBlazor card, built by hand in BuildRenderTree instead of
 * from Razor markup. While isLoading is true, the card shows only skeleton placeholders. Otherwise
 * it shows the office name, an optional details button, and address, phone and email rows, each
 * paired with an icon button. Those buttons call the private handlers at the bottom, which use the
 * injected BrowserService, ISnackbar and NavigationManager to open a map link, copy contact text
 * with a toast, or navigate to the office's view page. Every displayed value and handler reads the
 * ContractorOffice parameter at the moment it runs.
 */
using Zaldetor.Model.ContractorOffices;
using Zaldetor.Web.UI.Commons.Client.Service;
using Zaldetor.Web.UI.Commons.Client.Shared.Misc;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;

namespace Zaldetor.Web.UI.Commons.Client.Shared.Users;

public class ContractorOfficeInteractable : ComponentBase
{
    /// <summary>
    /// Raw SVG path markup given to MudIconButton's Icon parameter for the address row; the inner
    /// quotes are escaped so the whole markup stays one C# string.
    /// </summary>
    private const string MapIcon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M12 2C8.13 2 5 5.13 5 9c0 5.25 7 13 7 13s7-7.75 7-13c0-3.87-3.13-7-7-7zm0 9.5c-1.38 0-2.5-1.12-2.5-2.5s1.12-2.5 2.5-2.5 2.5 1.12 2.5 2.5-1.12 2.5-2.5 2.5z\"/>";

    /// <summary>
    /// Same kind of SVG markup, used for the phone row's button.
    /// </summary>
    private const string PhoneIcon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M6.62 10.79c1.44 2.83 3.76 5.14 6.59 6.59l2.2-2.2c.27-.27.67-.36 1.02-.24 1.12.37 2.33.57 3.57.57.55 0 1 .45 1 1V20c0 .55-.45 1-1 1-9.39 0-17-7.61-17-17 0-.55.45-1 1-1h3.5c.55 0 1 .45 1 1 0 1.25.2 2.45.57 3.57.11.35.03.74-.25 1.02l-2.2 2.2z\"/>";

    /// <summary>
    /// SVG markup for the email row's button.
    /// </summary>
    private const string EmailIcon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M20 4H4c-1.1 0-1.99.9-1.99 2L2 18c0 1.1.9 2 2 2h16c1.1 0 2-.9 2-2V6c0-1.1-.9-2-2-2zm0 4l-8 5-8-5V6l8 5 8-5v2z\"/>";

    /// <summary>
    /// When true, a button linking to the office's view page is rendered under the name; the
    /// loading layout ignores this flag.
    /// </summary>
    [Parameter] public bool CanViewDetails { get; set; }
    
    /// <summary>
    /// Switches the card to the skeleton layout and suppresses every other part, including the
    /// details button.
    /// </summary>
    [Parameter] public bool isLoading { get; set; }
    
    [Inject] private NavigationManager NavigationManager { get; set; }
    
    [Inject] private ISnackbar Toaster { get; set; }
    
    /// <summary>
    /// Starts as an empty ContractorOffice so the component holds an object before the parent binds
    /// one. Rendering and the handlers read this property when they run, so replacing it changes
    /// what the next click acts on.
    /// </summary>
    [Parameter]
    public ContractorOffice ContractorOffice { get; set; } = new ContractorOffice();

    /// <summary>
    /// Browser interop used by the handlers to open links and write to the clipboard.
    /// </summary>
    [Inject] private BrowserService BrowserService { get; set; }

    /// <summary>
    /// Frames nest as MudCard, its ChildContent, MudCardContent, then that component's
    /// ChildContent. Each Open call is matched by a Close after its attributes, and attributes are
    /// added before any child content of that frame.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Sequence numbers are literal constants tied to each source position, which the Blazor
        // diff uses to match frames between renders. The loading branch uses 5 to 54 and the
        // content branch starts at 55, so the two branches never share a number.
        builder.OpenComponent<MudCard>(0);
        builder.AddAttribute(1, "Elevation", 3);
        // The card body is a RenderFragment lambda, so it runs when MudCard renders its content
        // and reads isLoading and ContractorOffice at that point.
        builder.AddAttribute(2, "ChildContent", (RenderFragment)(cardBuilder =>
        {
            cardBuilder.OpenComponent<MudCardContent>(3);
            cardBuilder.AddAttribute(4, "ChildContent", (RenderFragment)(content =>
            {
                // The skeleton mirrors the real layout: a tall block for the name, then a short
                // bar for the Address heading and a 75%/15% row for the address, then a short bar
                // for Contacts and two more rows for phone and email.
                if (isLoading)
                {
                    content.OpenElement(5, "div");
                    content.AddAttribute(6, "style", "margin: 8px; word-break: break-word");
                    content.OpenComponent<MudSkeleton>(7);
                    content.AddAttribute(8, "Width", "100%");
                    content.AddAttribute(9, "Height", "60px;");
                    content.CloseComponent();
                    content.CloseElement();
                    // Whitespace text nodes between blocks, matching what Razor markup would emit;
                    // they hold no content.
                    content.AddMarkupContent(10, "\r\n            ");

                    content.OpenElement(11, "div");
                    content.AddAttribute(12, "style", "margin: 8px;");
                    content.OpenComponent<MudSkeleton>(13);
                    content.AddAttribute(14, "Width", "30%");
                    content.AddAttribute(15, "Height", "30px;");
                    content.CloseComponent();
                    content.CloseElement();
                    content.AddMarkupContent(16, "\r\n            ");

                    content.OpenElement(17, "div");
                    content.AddAttribute(18, "class", "center-content-vertical spread-content");
                    content.AddAttribute(19, "style", "margin: 8px");
                    content.OpenComponent<MudSkeleton>(20);
                    content.AddAttribute(21, "Width", "75%");
                    content.AddAttribute(22, "Height", "40px;");
                    content.CloseComponent();
                    content.AddMarkupContent(23, "\r\n                ");
                    content.OpenComponent<MudSkeleton>(24);
                    content.AddAttribute(25, "Width", "15%");
                    content.AddAttribute(26, "Height", "40px");
                    content.CloseComponent();
                    content.CloseElement();
                    content.AddMarkupContent(27, "\r\n            ");

                    content.OpenElement(28, "div");
                    content.AddAttribute(29, "style", "margin: 8px;");
                    content.OpenComponent<MudSkeleton>(30);
                    content.AddAttribute(31, "Width", "30%");
                    content.AddAttribute(32, "Height", "30px;");
                    content.CloseComponent();
                    content.CloseElement();
                    content.AddMarkupContent(33, "\r\n            ");

                    content.OpenElement(34, "div");
                    content.AddAttribute(35, "class", "center-content-vertical spread-content");
                    content.AddAttribute(36, "style", "margin: 8px");
                    content.OpenComponent<MudSkeleton>(37);
                    content.AddAttribute(38, "Width", "75%");
                    content.AddAttribute(39, "Height", "40px;");
                    content.CloseComponent();
                    content.AddMarkupContent(40, "\r\n                ");
                    content.OpenComponent<MudSkeleton>(41);
                    content.AddAttribute(42, "Width", "15%");
                    content.AddAttribute(43, "Height", "40px");
                    content.CloseComponent();
                    content.CloseElement();
                    content.AddMarkupContent(44, "\r\n            ");

                    content.OpenElement(45, "div");
                    content.AddAttribute(46, "class", "center-content-vertical spread-content");
                    content.AddAttribute(47, "style", "margin: 8px");
                    content.OpenComponent<MudSkeleton>(48);
                    content.AddAttribute(49, "Width", "75%");
                    content.AddAttribute(50, "Height", "40px;");
                    content.CloseComponent();
                    content.AddMarkupContent(51, "\r\n                ");
                    content.OpenComponent<MudSkeleton>(52);
                    content.AddAttribute(53, "Width", "15%");
                    content.AddAttribute(54, "Height", "40px");
                    content.CloseComponent();
                    content.CloseElement();
                    // Returning here ends the fragment after the last skeleton, so no office data
                    // is read while loading.
                    return;
                }

                content.OpenComponent<MudText>(55);
                content.AddAttribute(56, "Class", "mb-5");
                content.AddAttribute(57, "Typo", Typo.h4);
                content.AddAttribute(58, "ChildContent", (RenderFragment)(text => text.AddContent(59, ContractorOffice.Name)));
                content.CloseComponent();

                // The button sits between the name and the Address heading and is omitted entirely
                // when the flag is false.
                if (CanViewDetails)
                {
                    content.OpenElement(60, "div");
                    content.AddAttribute(61, "style", "padding: 8px;");
                    content.OpenComponent<LoadingButton>(62);
                    content.AddAttribute(63, "Variant", Variant.Outlined);
                    content.AddAttribute(64, "Color", Color.Info);
                    content.AddAttribute(65, "Text", "View Office Details");
                    content.AddAttribute(66, "LoadingText", "Opening...");
                    // LoadingButton's OnClick is built as an EventCallback<string>; the string
                    // argument is discarded and ViewDetails is called.
                    content.AddAttribute(67, "OnClick", EventCallback.Factory.Create<string>(this, _ => ViewDetails()));
                    content.AddAttribute(68, "ShowArrowIcon", true);
                    content.CloseComponent();
                    content.CloseElement();
                }

                content.OpenComponent<MudText>(69);
                content.AddAttribute(70, "Typo", Typo.h6);
                content.AddAttribute(71, "ChildContent", (RenderFragment)(text => text.AddContent(72, "Address")));
                content.CloseComponent();
                content.AddMarkupContent(73, "\r\n            ");

                content.OpenElement(74, "div");
                content.AddAttribute(75, "class", "center-content-vertical spread-content mb-5");
                content.OpenComponent<MudText>(76);
                content.AddAttribute(77, "Style", "word-break: break-all");
                content.AddAttribute(78, "Typo", Typo.body1);
                // The address is shown through its ToString(). The word-break: break-all style
                // lets long text wrap at any character instead of widening the card.
                content.AddAttribute(79, "ChildContent", (RenderFragment)(text => text.AddContent(80, ContractorOffice.Address.ToString())));
                content.CloseComponent();
                content.AddMarkupContent(81, "\r\n                ");
                content.OpenComponent<MudIconButton>(82);
                // Created with this as the receiver, so Blazor re-renders this component after the
                // click is handled; the mouse arguments are discarded.
                content.AddAttribute(83, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, _ => OpenMap()));
                content.AddAttribute(84, "Class", "ml-2");
                content.AddAttribute(85, "Icon", MapIcon);
                content.AddAttribute(86, "Variant", Variant.Outlined);
                content.AddAttribute(87, "Color", Color.Info);
                content.AddAttribute(88, "Size", Size.Large);
                content.CloseComponent();
                content.CloseElement();
                content.AddMarkupContent(89, "\r\n            ");

                content.OpenComponent<MudText>(90);
                content.AddAttribute(91, "Typo", Typo.h6);
                content.AddAttribute(92, "ChildContent", (RenderFragment)(text => text.AddContent(93, "Contacts")));
                content.CloseComponent();
                content.AddMarkupContent(94, "\r\n            ");

                content.OpenElement(95, "div");
                content.AddAttribute(96, "class", "center-content-vertical spread-content mb-5");
                content.OpenComponent<MudText>(97);
                content.AddAttribute(98, "Style", "word-break: break-all");
                content.AddAttribute(99, "Typo", Typo.body1);
                // The phone text is shown as is, and the button beside it copies that same string
                // instead of dialing it.
                content.AddAttribute(100, "ChildContent", (RenderFragment)(text => text.AddContent(101, ContractorOffice.Phone)));
                content.CloseComponent();
                content.AddMarkupContent(102, "\r\n                ");
                content.OpenComponent<MudIconButton>(103);
                content.AddAttribute(104, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, _ => CallPhone()));
                content.AddAttribute(105, "Class", "ml-2");
                content.AddAttribute(106, "Icon", PhoneIcon);
                content.AddAttribute(107, "Variant", Variant.Outlined);
                content.AddAttribute(108, "Color", Color.Info);
                content.AddAttribute(109, "Size", Size.Large);
                content.CloseComponent();
                content.CloseElement();
                content.AddMarkupContent(110, "\r\n            ");

                content.OpenElement(111, "div");
                content.AddAttribute(112, "class", "center-content-vertical spread-content mb-5");
                content.OpenComponent<MudText>(113);
                content.AddAttribute(114, "Style", "word-break: break-all");
                content.AddAttribute(115, "Typo", Typo.body1);
                // The email row follows the same pattern as the phone row, with SendEmail as its
                // handler.
                content.AddAttribute(116, "ChildContent", (RenderFragment)(text => text.AddContent(117, ContractorOffice.Email)));
                content.CloseComponent();
                content.AddMarkupContent(118, "\r\n                ");
                content.OpenComponent<MudIconButton>(119);
                content.AddAttribute(120, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, _ => SendEmail()));
                content.AddAttribute(121, "Class", "ml-2");
                content.AddAttribute(122, "Icon", EmailIcon);
                content.AddAttribute(123, "Variant", Variant.Outlined);
                content.AddAttribute(124, "Color", Color.Info);
                content.AddAttribute(125, "Size", Size.Large);
                content.CloseComponent();
                content.CloseElement();
            }));
            cardBuilder.CloseComponent();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Builds a maps query from the address coordinates and asks BrowserService to open it.
    /// Invariant formatting keeps a decimal point, so latitude 48.5 and longitude 2.25 give
    /// q=48.5,2.25. In a culture that writes 48,5, the extra comma would blur the separator between
    /// the two values.
    /// </summary>
    private async void OpenMap()
    {
        await BrowserService.OpenLinkAsync(System.FormattableString.Invariant($"https://www.google.com/maps?q={ContractorOffice.Address.Latitude},{ContractorOffice.Address.Longitude}"));
    }

    /// <summary>
    /// Copies the phone string, then shows an info toast naming the office. The toast is added only
    /// after the awaited copy call completes.
    /// </summary>
    private async void CallPhone()
    {
        await BrowserService.CopyToClipboardAsync(ContractorOffice.Phone);
        Toaster.Add(ContractorOffice.Name + "'s phone was copied to clipboard!", Severity.Info);
    }

    /// <summary>
    /// Same flow as CallPhone, applied to the email address.
    /// </summary>
    private async void SendEmail()
    {
        await BrowserService.CopyToClipboardAsync(ContractorOffice.Email);
        Toaster.Add(ContractorOffice.Name + "'s email was copied to clipboard!", Severity.Info);
    }

    /// <summary>
    /// Navigates client-side to the office's admin view route built from its Id; for Id 42 the
    /// target is /admin/users/contractorOffice/42/view.
    /// </summary>
    private void ViewDetails()
    {
        NavigationManager.NavigateTo($"/admin/users/contractorOffice/{ContractorOffice.Id}/view");
    }
}
