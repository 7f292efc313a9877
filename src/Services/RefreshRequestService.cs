/*
 * The concrete type behind IRefreshRequestService; it adds no members.
 */
namespace Zaldetor.Web.UI.Commons.Client.Services;

public class RefreshRequestService : IRefreshRequestService
{
}
