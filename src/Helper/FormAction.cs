/*
 * Whether a form creates a new record or edits an existing one.
 */
namespace Zaldetor.Web.UI.Commons.Client.Helper;

public enum FormAction
{
    Create,
    Edit
}
