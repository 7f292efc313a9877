/*
 * Maps a dairy record's general settings between the form model the UI binds to and the General
 * entity, field by field, with grazing_area going through CommonFormModel both ways.
 */
using Zaldetor.Model.CFT.Dairys;
using Zaldetor.Web.UI.Commons.Client.CFT.Models.Misc;

namespace Zaldetor.Web.UI.Commons.Client.CFT.Models.Dairys;

public class GeneralFormModel
{
    public string feed_approach { get; set; } = "";
    public int fertilisation_approach { get; set; }
    public CommonFormModel grazing_area { get; set; } = new();

    public GeneralFormModel()
    {
    }

    public GeneralFormModel(General general)
    {
        feed_approach = general.feed_approach;
        fertilisation_approach = general.fertilisation_approach;
        grazing_area = new(general.grazing_area);
    }

    /// <summary>
    /// Builds a new General from the current form values on each call.
    /// </summary>
    public General ToDbEntity() => new()
    {
        feed_approach = this.feed_approach,
        fertilisation_approach = this.fertilisation_approach,
        grazing_area = this.grazing_area.ToDbEntity()
    };
}
