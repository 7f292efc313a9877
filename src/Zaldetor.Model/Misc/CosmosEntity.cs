/*
 * Base type supplying IsActive to Formula and GammaDetector.
 */
namespace Zaldetor.Model.Misc;

public class CosmosEntity
{
    public bool IsActive { get; set; }
}
