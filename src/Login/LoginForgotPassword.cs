/*
 * Renders a forgot-password page by building the render tree by hand: a title, an optional extra
 * line, a two-field MudForm bound to a reset model, a reset button and a back link. Clicking reset
 * validates the captured form and sends a reset command through the mediator with the username,
 * the email and the app's base URI. On success it downloads the returned content as a PDF and
 * moves to the success page; on failure it opens the LoginResetFailed dialog. A loading flag,
 * flipped around the mediator call, shows a spinner while the request is pending.
 */
using System.Linq.Expressions;
using BlazorDownloadFile;
using Zaldetor.Web.UI.Commons.Client.Commands;
using Zaldetor.Web.UI.Commons.Client.Forms.SignIn.Model;
using MediatR;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;

namespace Zaldetor.Web.UI.Commons.Client.Login;

public class LoginForgotPassword : BaseLoginComponent
{
    /// <summary>
    /// Inline SVG markup passed straight to MudIcon's Icon parameter; the other two login
    /// components carry the same constant.
    /// </summary>
    private const string BackIcon = "<svg xmlns=\"http://www.w3.org/2000/svg\" width=\"24\" height=\"24\" viewBox=\"0 0 24 24\"><path fill=\"currentColor\" d=\"M20 11H7.83l5.59-5.59L12 4l-8 8l8 8l1.41-1.41L7.83 13H20v-2z\"/></svg>";

    [Inject] private IBlazorDownloadFileService DownloadFileService { get; set; }
    [Inject] private IMediator Mediatr { get; set; }
    [Inject] private IDialogService DialogService { get; set; }
    [Parameter] public string AdditionalText { get; set; } = "";
    /// <summary>
    /// Starts as a detached instance; the reference capture in BuildRenderTree replaces it with the
    /// rendered form, and OnClickResetAsync validates whatever instance is held here.
    /// </summary>
    private MudForm formApplicant = new MudForm();
    [Parameter] public string AdditionalStyle { get; set; } = "";
    /// <summary>
    /// Single model shared by both text fields, which read and write it through lambdas, and by the
    /// command built in OnClickResetAsync.
    /// </summary>
    private ResetPasswordFormModel resetPasswordFormModel = new ResetPasswordFormModel();
    private string userNamePlaceholder = "@corp.example";
    /// <summary>
    /// Its ValidateValue delegate becomes the MudForm's Validation function.
    /// </summary>
    private ResetPasswordFormModel.ResetPasswordFluentValidator resetPasswordFluentValidator = new ResetPasswordFormModel.ResetPasswordFluentValidator();

    /// <summary>
    /// Only ToggleLoading changes this flag; while it is true a spinner renders above the form.
    /// </summary>
    private bool isLoading = false;

    /// <summary>
    /// Sequence numbers are fixed literals so Blazor's diff matches frames across renders. The
    /// optional spinner has its own numbers (14 to 16), so the frames after it keep the same
    /// numbers whether it is present or not.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "login-position");

        builder.OpenElement(2, "div");
        builder.AddAttribute(3, "class", "login-form");

        builder.OpenElement(4, "div");
        builder.AddAttribute(5, "class", "login-text");
        builder.OpenComponent<MudText>(6);
        builder.AddAttribute(7, "Class", "login-text-welcome");
        builder.AddAttribute(8, "Style", "width: 270px;");
        builder.AddAttribute(9, "ChildContent", (RenderFragment)(text => text.AddContent(0, "Forgot Password")));
        builder.CloseComponent();
        builder.OpenComponent<MudText>(10);
        builder.AddAttribute(11, "Class", "login-text-additional");
        builder.AddAttribute(12, "Style", AdditionalStyle);
        builder.AddAttribute(13, "ChildContent", (RenderFragment)(text => text.AddContent(0, AdditionalText)));
        builder.CloseComponent();
        builder.CloseElement();

        if (isLoading)
        {
            builder.OpenComponent<MudProgressCircular>(14);
            builder.AddAttribute(15, "Color", Color.Default);
            builder.AddAttribute(16, "Indeterminate", true);
            builder.CloseComponent();
        }

        builder.OpenElement(17, "div");
        builder.AddAttribute(18, "class", "login-reset-form");
        builder.OpenComponent<MudForm>(19);
        builder.AddAttribute(20, "Model", (object)resetPasswordFormModel);
        builder.AddAttribute(21, "Validation", (object)resetPasswordFluentValidator.ValidateValue);
        // Each RenderFragment has its own builder, so its sequence numbers start again at 0.
        builder.AddAttribute(22, "ChildContent", (RenderFragment)(form =>
        {
            form.OpenComponent<MudItem>(0);
            // Passes the model property three ways: as an expression for For, as the value read at
            // render time, and as a setter that writes edits back.
            form.AddAttribute(1, "ChildContent", FormField("ZALDETOR Username", "username_input", "login-reset-form-placeholder", userNamePlaceholder,
                () => resetPasswordFormModel.Username, resetPasswordFormModel.Username, value => resetPasswordFormModel.Username = value));
            form.CloseComponent();

            form.OpenComponent<MudItem>(2);
            // Same field layout as the username, with an extra lowercase-email-input class on the
            // email input.
            form.AddAttribute(3, "ChildContent", FormField("Email", "email_input", "lowercase-email-input login-reset-form-placeholder", "Enter your email",
                () => resetPasswordFormModel.Email, resetPasswordFormModel.Email, value => resetPasswordFormModel.Email = value));
            form.CloseComponent();
        }));
        // Stores the rendered MudForm so the click handler can call Validate and read IsValid on
        // the real form.
        builder.AddComponentReferenceCapture(23, reference => formApplicant = (MudForm)reference);
        builder.CloseComponent();
        builder.CloseElement();

        builder.OpenElement(24, "div");
        builder.AddAttribute(25, "class", "login-buttons");

        builder.OpenElement(26, "div");
        builder.AddAttribute(27, "class", "login-button-sign-in mt-2");
        builder.OpenComponent<MudButton>(28);
        builder.AddAttribute(29, "zaldetor-id", "reset_password_btn");
        builder.AddAttribute(30, "Variant", Variant.Filled);
        builder.AddAttribute(31, "Color", Color.Primary);
        // Creating the callback with this as receiver makes the component re-render once the async
        // handler completes.
        builder.AddAttribute(32, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OnClickResetAsync));
        builder.AddAttribute(33, "ChildContent", (RenderFragment)(button =>
        {
            button.OpenComponent<MudText>(0);
            button.AddAttribute(1, "Style", "width: 130px;");
            button.AddAttribute(2, "ChildContent", (RenderFragment)(text => text.AddContent(0, "Reset Password")));
            button.CloseComponent();
        }));
        builder.CloseComponent();
        builder.CloseElement();

        builder.OpenElement(34, "div");
        builder.AddAttribute(35, "zaldetor-id", "back_btn");
        builder.AddAttribute(36, "class", "login-back");
        // The click lambda ignores its mouse arguments and calls the inherited OnClickBackAsync.
        builder.AddAttribute(37, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, _ => { OnClickBackAsync(); }));
        builder.OpenComponent<MudIcon>(38);
        builder.AddAttribute(39, "Icon", BackIcon);
        builder.CloseComponent();
        builder.OpenComponent<MudText>(40);
        builder.AddAttribute(41, "ChildContent", (RenderFragment)(text => text.AddContent(0, "Back")));
        builder.CloseComponent();
        builder.CloseElement();

        builder.CloseElement();
        builder.CloseElement();

        // The support mail link is raw markup placed at a fixed vertical offset of 66vh; the
        // success page uses 60vh.
        builder.AddMarkupContent(42, "<div class=\"login-email\" style=\"top: 66vh;\"><a zaldetor-id=\"support_email_btn\" href=\"mailto:support@company.example\">support@company.example</a></div>");
        builder.CloseElement();
    }

    /// <summary>
    /// Builds the label plus text field for one form row. Immediate set to true makes MudBlazor
    /// raise ValueChanged as the user types, so the setter keeps the model current before the reset
    /// button is pressed.
    /// </summary>
    private RenderFragment FormField(string label, string zaldetorId, string cssClass, string placeholder,
        Expression<Func<string>> forField, string value, Action<string> setValue) => item =>
    {
        item.OpenComponent<MudText>(0);
        item.AddAttribute(1, "ChildContent", (RenderFragment)(text => text.AddContent(0, label)));
        item.CloseComponent();
        item.OpenComponent<MudTextField<string>>(2);
        item.AddAttribute(3, "zaldetor-id", zaldetorId);
        item.AddAttribute(4, "Class", cssClass);
        item.AddAttribute(5, "Placeholder", placeholder);
        item.AddAttribute(6, "Immediate", true);
        item.AddAttribute(7, "Variant", Variant.Text);
        // The For expression tells MudBlazor which model property this input belongs to, so form
        // validation can tie messages to the field.
        item.AddAttribute(8, "For", forField);
        item.AddAttribute(9, "Value", value);
        item.AddAttribute(10, "ValueChanged", EventCallback.Factory.Create<string>(this, setValue));
        item.CloseComponent();
    };

    /// <summary>
    /// An invalid form returns before the spinner turns on, so nothing is sent. Otherwise the
    /// spinner is shown for the length of the mediator call, and the response's Data decides
    /// between download plus navigation and the failure dialog.
    /// </summary>
    private async Task OnClickResetAsync()
    {
        await formApplicant.Validate();
        if (!formApplicant.IsValid)
        {
            return;
        }

        ToggleLoading();
        // HostUrl is the app's base address from NavigationManager.BaseUri, sent along with the
        // entered username and email.
        var response = await Mediatr.Send(new ResetPasswordRequestCommand()
        {
            Email = resetPasswordFormModel.Email,
            Username = resetPasswordFormModel.Username,
            HostUrl = NavigationManager.BaseUri
        });
        ToggleLoading();

        if (response.Data.IsSuccess)
        {
            // The file name comes from the entered username; for example, user1 gives "Credentials
            // for user1.pdf". The response content is saved with the application/pdf MIME type.
            await DownloadFileService.DownloadFile($"Credentials for {resetPasswordFormModel.Username}.pdf", response.Data.Content, "application/pdf");

            // Navigation runs only after the download call has been awaited.
            NavigationManager.NavigateTo("/forgot-password-success");
        }
        else
        {
            ShowFail();
        }
    }

    private void ShowFail()
    {
        // Opens the failure dialog with an empty title; pressing Escape closes it, and its result
        // is not read.
        DialogService.Show<LoginResetFailed>(string.Empty, new DialogOptions()
        {
            CloseOnEscapeKey = true
        });
    }

    /// <summary>
    /// Calling StateHasChanged inside the handler re-renders right away, so the spinner appears
    /// before the mediator await and disappears before the result is handled.
    /// </summary>
    private void ToggleLoading()
    {
        isLoading = !isLoading;
        StateHasChanged();
    }
}
