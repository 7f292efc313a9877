/*
 * Pairs a RiceResult, created empty, with an Error string that starts null.
 */
namespace Zaldetor.Web.UI.Commons.Client.CFT.Result;

public class RiceResultModel
{
    public Zaldetor.Model.CFT.Rices.RiceResult RiceResult { get; set; } = new();

	public string Error { get; set; }
}
