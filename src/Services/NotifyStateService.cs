namespace Zaldetor.Web.UI.Commons.Client.Services;

/// <summary>
/// Per-circuit notification state that the host and the components share; the library registers it.
/// </summary>
public class NotifyStateService
{
}
