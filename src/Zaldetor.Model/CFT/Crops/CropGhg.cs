/*
 * A crop assessment record with its fields, input and result, plus an IrrigationNotApplicable flag
 * kept beside CropData's irrigation list.
 */
using Zaldetor.Model.CFT.Misc;

namespace Zaldetor.Model.CFT.Crops;

public class CropGhg
{
    public string Id { get; set; }
    public string Status { get; set; }
    public int GhgIndex { get; set; }
    public bool IrrigationNotApplicable { get; set; }
    public List<GhgField> Fields { get; set; } = new();
    public CropData CropData { get; set; } = new();
    public CropResult CropResult { get; set; } = new();
}
