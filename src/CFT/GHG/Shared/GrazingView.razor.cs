/*
 * Code-behind for one herd category's grazing inputs: the parent passes in the bound model, title,
 * index and edit flag. The title is copied into the model once, and two lookup functions turn the
 * stored select codes back into display text.
 */
using Zaldetor.Web.UI.Commons.Client.CFT.Misc;
using Zaldetor.Web.UI.Commons.Client.CFT.Models.Misc;
using Zaldetor.Web.UI.Commons.Client.Forms.Projects.PIN.Model;
using Microsoft.AspNetCore.Components;

namespace Zaldetor.Web.UI.Commons.Client.CFT.GHG.Shared;
public partial class GrazingView : CommonDialogComponent
{
    private const string InfoIcon = "<path d=\"M0 0h24v24H0V0z\" fill=\"none\"/><path d=\"M11 7h2v2h-2zm0 4h2v6h-2zm1-9C6.48 2 2 6.48 2 12s4.48 10 10 10 10-4.48 10-10S17.52 2 12 2zm0 18c-4.41 0-8-3.59-8-8s3.59-8 8-8 8 3.59 8 8-3.59 8-8 8z\"/>";
    /// <summary>
    /// Index goes into the markup's element ids so repeated sections stay distinct, e.g.
    /// grazing_days_2_input.
    /// </summary>
    [Parameter]
    public int Index { get; set; }
    /// <summary>
    /// Blazor calls OnInitialized once per instance, so a later Title change is not copied into
    /// herd_section.
    /// </summary>
    protected override void OnInitialized()
    {
        Grazing.herd_section = Title;
    }
    [Parameter]
    public GrazingFormModel Grazing { get; set; } = new GrazingFormModel();
    [Parameter]
    public bool IsEditable { get; set; } = true;
    [Parameter]
    public string Title { get; set; } = string.Empty;
    /// <summary>
    /// Finds the entry whose Code string equals the selected number. A value of 0 or less, or no
    /// match, gives an empty string, because null + string.Empty is "".
    /// </summary>
    private Func<int, string> category = p =>
            {
                if (p <= 0)
                    return string.Empty;
                return ManureSelect.FormCategory.Where(c => c.Code == p.ToString())?.FirstOrDefault()?.Content + string.Empty;
            };
    /// <summary>
    /// Works like category, but the double is compared through its ToString text.
    /// </summary>
    private Func<double, string> quality = p =>
            {
                if (p <= 0)
                    return string.Empty;
                return ManureSelect.FormQuality.Where(c => c.Code == p.ToString())?.FirstOrDefault()?.Content + string.Empty;
            };
}
