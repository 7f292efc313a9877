namespace Zaldetor.Web.UI.Commons.Client.Service;

/// <summary>
/// Per-circuit page state that the host and the components share; the library registers it.
/// </summary>
public class PageStateService
{
}
