using Microsoft.AspNetCore.Components;

namespace Zaldetor.Web.UI.Commons.Client.Login;

/// <summary>A page of the sign-in flow; Back returns to the sign-in page.</summary>
public class BaseLoginComponent : ComponentBase
{
    [Inject] protected NavigationManager NavigationManager { get; set; }

    protected void OnClickBackAsync() => NavigationManager.NavigateTo("/");
}
