/*
 * Holds only a farm identifier string, with no mapping or validation.
 */
namespace Zaldetor.Web.UI.Commons.Client.CFT.Models.Misc;

public class FarmResultFormModel
{
    public string farm_identifier { get; set; }
}
