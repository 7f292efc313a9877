/*
 * A named detector whose IsActive flag comes from CosmosEntity.
 */
using Zaldetor.Model.Misc;

namespace Zaldetor.Model.MinsUnit.Detectors;

public class GammaDetector : CosmosEntity
{
    public string Id { get; set; }
    public string Name { get; set; }
}
