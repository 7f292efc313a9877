namespace Zaldetor.Web.UI.Commons.Client.Services;

/// <summary>
/// Refresh requests between components; the library registers RefreshRequestService for it.
/// </summary>
public interface IRefreshRequestService
{
}
