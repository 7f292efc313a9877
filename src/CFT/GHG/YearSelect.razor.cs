/*
 * Keeps a three-year baseline window as a from year and a to year. Incoming baseline years set
 * both ends, and picking either end rebuilds three consecutive years and reports them to the
 * parent.
 */
using Microsoft.AspNetCore.Components;

namespace Zaldetor.Web.UI.Commons.Client.CFT.GHG;

public partial class BaselineGhgYearSelect
{
    private int FromYear = DateTime.Now.Year;
    private int ToYear = DateTime.Now.Year;

    [Parameter]
    public bool IsEditable { get; set; }

    [Parameter]
    public int[] BaselineYears { get; set; } = null!;
    [Parameter]
    public EventCallback<int[]> OnBaselineYearsChange { get; set; }

    protected override void OnParametersSet()
    {
        // A null or empty array leaves both ends unchanged, which at first is the current year.
        if (BaselineYears != null && BaselineYears.Count() > 0)
        {
            FromYear = BaselineYears.FirstOrDefault();
            ToYear = BaselineYears.LastOrDefault();
        }
    }

    private void FromYearValuesChanged(IEnumerable<int> value)
    {
        FromYear = value.FirstOrDefault();
        // For example, choosing 2020 as the from year gives 2020, 2021 and 2022, with a to year of
        // 2022.
        BaselineYears = new int[] { FromYear, FromYear + 1, FromYear + 2 };
        ToYear = FromYear + 2;
        OnBaselineYearsChange.InvokeAsync(BaselineYears);
    }

    private void ToYearValuesChanged(IEnumerable<int> value)
    {
        ToYear = value.FirstOrDefault();
        // Choosing 2024 as the to year gives 2022, 2023 and 2024, with a from year of 2022.
        BaselineYears = new int[] { ToYear - 2, ToYear - 1, ToYear };
        FromYear = ToYear - 2;
        OnBaselineYearsChange.InvokeAsync(BaselineYears);
    }
}
