/*
 * The farm part of a result, holding only its identifier string.
 */
namespace Zaldetor.Model.CFT.Misc;

public class FarmResult
{
    public string farm_identifier { get; set; }
}
