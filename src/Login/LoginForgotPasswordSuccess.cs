/*
 * Renders the fixed confirmation page shown after a successful reset request: a success icon with
 * a "Success!" heading, a line saying a temporary password was emailed, a back link and the
 * support mail link. It has no parameters or state of its own. Every element is built in
 * BuildRenderTree with literal sequence numbers, and the back link calls the inherited
 * OnClickBackAsync.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;

namespace Zaldetor.Web.UI.Commons.Client.Login;

public class LoginForgotPasswordSuccess : BaseLoginComponent
{
    private const string BackIcon = "<svg xmlns=\"http://www.w3.org/2000/svg\" width=\"24\" height=\"24\" viewBox=\"0 0 24 24\"><path fill=\"currentColor\" d=\"M20 11H7.83l5.59-5.59L12 4l-8 8l8 8l1.41-1.41L7.83 13H20v-2z\"/></svg>";

    /// <summary>
    /// Inserted as raw markup through AddMarkupContent rather than through MudIcon, so it keeps its
    /// own fill colours.
    /// </summary>
    private const string SuccessIcon = "<svg width=\"28\" height=\"28\" viewBox=\"0 0 28 28\" fill=\"none\" xmlns=\"http://www.w3.org/2000/svg\"><circle cx=\"14\" cy=\"14\" r=\"14\" fill=\"#00A17E\" fill-opacity=\"0.1\"></circle><path d=\"M19.5844 10L21 11.4156L12 20.4156L7 15.4156L8.41562 14L12 17.5875L19.5844 10Z\" fill=\"#00A17E\"></path></svg>";

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "login-position");

        builder.OpenElement(2, "div");
        builder.AddAttribute(3, "class", "login-form");

        builder.OpenElement(4, "div");
        builder.AddAttribute(5, "class", "login-text");
        // The inline gap spaces the heading block, the message and the back link inside the text
        // column.
        builder.AddAttribute(6, "style", "gap: 40px;");

        builder.OpenElement(7, "div");
        builder.AddAttribute(8, "class", "login-success");
        // AddMarkupContent writes the string into the page as HTML, unescaped.
        builder.AddMarkupContent(9, SuccessIcon);
        builder.OpenComponent<MudText>(10);
        builder.AddAttribute(11, "Class", "login-text-welcome");
        builder.AddAttribute(12, "Style", "font-weight: 1000;");
        builder.AddAttribute(13, "ChildContent", (RenderFragment)(text => text.AddContent(0, "Success!")));
        builder.CloseComponent();
        builder.CloseElement();

        builder.OpenComponent<MudText>(14);
        builder.AddAttribute(15, "Class", "login-success-additional");
        builder.AddAttribute(16, "ChildContent", (RenderFragment)(text => text.AddContent(0, "An email was sent to you with a temporary password")));
        builder.CloseComponent();

        builder.OpenElement(17, "div");
        builder.AddAttribute(18, "class", "login-buttons");
        builder.OpenElement(19, "div");
        builder.AddAttribute(20, "zaldetor-id", "back_btn");
        builder.AddAttribute(21, "class", "login-back");
        // As on the forgot-password page, the lambda ignores its event arguments and calls the
        // inherited OnClickBackAsync.
        builder.AddAttribute(22, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, _ => { OnClickBackAsync(); }));
        builder.OpenComponent<MudIcon>(23);
        builder.AddAttribute(24, "Icon", BackIcon);
        builder.CloseComponent();
        builder.OpenComponent<MudText>(25);
        builder.AddAttribute(26, "ChildContent", (RenderFragment)(text => text.AddContent(0, "Back")));
        builder.CloseComponent();
        builder.CloseElement();
        builder.CloseElement();

        builder.CloseElement();
        builder.CloseElement();

        // Same support link as the form page, but placed at 60vh instead of 66vh to suit this
        // shorter layout.
        builder.AddMarkupContent(27, "<div class=\"login-email\" style=\"top: 60vh;\"><a zaldetor-id=\"support_email_btn\" href=\"mailto:support@company.example\">support@company.example</a></div>");
        // Closes the outer login-position div opened at sequence 0.
        builder.CloseElement();
    }
}
