/*
 * Supplies the content of the dialog that LoginForgotPassword.ShowFail opens when a reset request
 * fails. It shows a failure icon, the message "No matching credentials found." and a "Try Again"
 * link. Unlike the two pages, it derives straight from ComponentBase. It depends on the
 * MudDialogInstance that MudBlazor's dialog service cascades to the component it hosts, and
 * clicking Try Again cancels that instance, which closes the dialog. The form page underneath is
 * not touched, so its model still holds the username and email that were entered.
 */
using MudBlazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace Zaldetor.Web.UI.Commons.Client.Login;

public class LoginResetFailed : ComponentBase
{
    /// <summary>
    /// Reuses the back-arrow markup as the icon beside "Try Again".
    /// </summary>
    private const string BackIcon = "<svg xmlns=\"http://www.w3.org/2000/svg\" width=\"24\" height=\"24\" viewBox=\"0 0 24 24\"><path fill=\"currentColor\" d=\"M20 11H7.83l5.59-5.59L12 4l-8 8l8 8l1.41-1.41L7.83 13H20v-2z\"/></svg>";

    /// <summary>
    /// Raw SVG inserted with AddMarkupContent at the top of the dialog body.
    /// </summary>
    private const string FailedIcon = "<svg width=\"28\" height=\"28\" viewBox=\"0 0 28 28\" fill=\"none\" xmlns=\"http://www.w3.org/2000/svg\"><circle cx=\"14\" cy=\"14\" r=\"14\" fill=\"#FAFAFA\"></circle><path d=\"M14 0C11.2311 0 8.52431 0.821086 6.22202 2.35943C3.91973 3.89776 2.12532 6.08427 1.06569 8.64243C0.00606598 11.2006 -0.271181 14.0155 0.269012 16.7313C0.809205 19.447 2.14258 21.9416 4.10051 23.8995C6.05845 25.8574 8.55301 27.1908 11.2687 27.731C13.9845 28.2712 16.7994 27.9939 19.3576 26.9343C21.9157 25.8747 24.1022 24.0803 25.6406 21.778C27.1789 19.4757 28 16.7689 28 14C27.9961 10.2882 26.5198 6.72949 23.8952 4.10483C21.2705 1.48017 17.7118 0.00391976 14 0ZM19.0696 17.5458C19.1697 17.6458 19.249 17.7646 19.3032 17.8953C19.3573 18.0261 19.3852 18.1662 19.3852 18.3077C19.3852 18.4492 19.3573 18.5893 19.3032 18.72C19.249 18.8508 19.1697 18.9696 19.0696 19.0696C18.9696 19.1697 18.8508 19.249 18.72 19.3032C18.5893 19.3573 18.4492 19.3852 18.3077 19.3852C18.1662 19.3852 18.0261 19.3573 17.8953 19.3032C17.7646 19.249 17.6458 19.1697 17.5458 19.0696L14 15.5225L10.4542 19.0696C10.3542 19.1697 10.2354 19.249 10.1047 19.3032C9.97393 19.3573 9.83381 19.3852 9.69231 19.3852C9.55081 19.3852 9.41069 19.3573 9.27996 19.3032C9.14923 19.249 9.03045 19.1697 8.93039 19.0696C8.83033 18.9696 8.75096 18.8508 8.69681 18.72C8.64266 18.5893 8.61479 18.4492 8.61479 18.3077C8.61479 18.1662 8.64266 18.0261 8.69681 17.8953C8.75096 17.7646 8.83033 17.6458 8.93039 17.5458L12.4775 14L8.93039 10.4542C8.72831 10.2522 8.61479 9.97808 8.61479 9.69231C8.61479 9.40653 8.72831 9.13246 8.93039 8.93038C9.13246 8.72831 9.40654 8.61478 9.69231 8.61478C9.97809 8.61478 10.2522 8.72831 10.4542 8.93038L14 12.4775L17.5458 8.93038C17.6458 8.83033 17.7646 8.75096 17.8953 8.69681C18.0261 8.64265 18.1662 8.61478 18.3077 8.61478C18.4492 8.61478 18.5893 8.64265 18.72 8.69681C18.8508 8.75096 18.9696 8.83033 19.0696 8.93038C19.1697 9.03044 19.249 9.14923 19.3032 9.27996C19.3573 9.41069 19.3852 9.5508 19.3852 9.69231C19.3852 9.83381 19.3573 9.97392 19.3032 10.1047C19.249 10.2354 19.1697 10.3542 19.0696 10.4542L15.5225 14L19.0696 17.5458Z\" fill=\"#FF0C0C\"></path></svg>";

    /// <summary>
    /// The initializer only keeps the property non-null; when the dialog service hosts this
    /// component, the cascaded instance replaces it, and that is the one Cancel must act on.
    /// </summary>
    [CascadingParameter] MudDialogInstance MudDialog { get; set; } = new MudDialogInstance();

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Fixed 334 by 180 pixel dialog, with all content placed in the DialogContent slot.
        builder.OpenComponent<MudDialog>(0);
        builder.AddAttribute(1, "Style", "width: 334px; height: 180px;");
        builder.AddAttribute(2, "DialogContent", (RenderFragment)(content =>
        {
            content.OpenElement(0, "div");
            content.AddAttribute(1, "class", "login-dialog");
            content.AddMarkupContent(2, FailedIcon);
            content.OpenComponent<MudText>(3);
            content.AddAttribute(4, "ChildContent", (RenderFragment)(text => text.AddContent(0, "No matching credentials found.")));
            content.CloseComponent();

            content.OpenElement(5, "div");
            content.AddAttribute(6, "class", "login-try-again");
            // The click handler sits on a plain div, so the whole icon-and-text row works as the
            // link; the event arguments are ignored.
            content.AddAttribute(7, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, _ => Cancel()));
            content.OpenComponent<MudIcon>(8);
            content.AddAttribute(9, "Icon", BackIcon);
            content.CloseComponent();
            content.OpenComponent<MudText>(10);
            content.AddAttribute(11, "ChildContent", (RenderFragment)(text => text.AddContent(0, "Try Again")));
            content.CloseComponent();
            content.CloseElement();

            content.CloseElement();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Cancels the hosting dialog, which closes it with a cancelled result; ShowFail does not read
    /// that result.
    /// </summary>
    private void Cancel()
    {
        MudDialog.Cancel();
    }
}
