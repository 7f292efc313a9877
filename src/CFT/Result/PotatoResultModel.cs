/*
 * Pairs a PotatoResult, created empty, with an Error string that starts null.
 */
namespace Zaldetor.Web.UI.Commons.Client.CFT.Result;

public class PotatoResultModel
{
    public Zaldetor.Model.CFT.Potatos.PotatoResult PotatoResult { get; set; } = new();

	public string Error { get; set; }
}
