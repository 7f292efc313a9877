namespace Zaldetor.Model.MinsUnit.Detectors;

public class GammaDetector
{
    public string Id { get; set; }
    public string Name { get; set; }
    public bool IsActive { get; set; }
}
