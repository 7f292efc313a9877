/*
 * Backs a drawer that shows a project design review plan's baseline beef greenhouse-gas entries
 * and saves changes to them. Entries come either as one averaged list or as three yearly lists,
 * and yearly lists are shown five per page. PrepareAsync must run first: it loads the lists from
 * the plan and, when the browser URL contains "/beef/", opens the child BeefGhgDrawer. Entries
 * returned from that drawer are placed in the right list, and the whole beef section is sent back
 * through a MediatR edit command. beefGhg is shared state: it can hold the average list, the
 * visible Year 1 page, or a whole year list.
 */
using System.Globalization;
using Zaldetor.Model.CFT.Beefs;
using Zaldetor.Model.Projects.PDRP;
using Zaldetor.Model.Projects.PDRP.GHG;
using Zaldetor.Web.UI.Commons.Client.Commands;
using Zaldetor.Web.UI.Commons.Client.Shared.Misc;
using Zaldetor.Web.UI.Commons.Client.Shared.Misc.BackDrawer;
using Zaldetor.Web.UI.Commons.Client.Units;
using Zaldetor.Web.UI.Shared.Constants;
using Zaldetor.Web.UI.Shared.Responses.Base;
using MediatR;
using Microsoft.AspNetCore.Components;
using MudBlazor;

namespace Zaldetor.Web.UI.Commons.Client.Shared.CreditClaims.GHG.Beef
{
    public partial class BaselineBeefView : BaseDrawerComponent
    {
        [Inject]
        private ISnackbar Toaster { get; set; } = default!;

        [Inject]
        private NavigationManager NavigationManager { get; set; } = default!;

        [Inject]
        private IMediator Mediatr { get; set; } = default!;

        /// <summary>
        /// Replaced by PrepareAsync, which also makes its BaselineGhgQuantification.Beef the object
        /// that OnSave writes back.
        /// </summary>
        public ProjectDesignReviewPlan ProjectDesignReviewPlan { get; set; } = new ProjectDesignReviewPlan();

        /// <summary>
        /// After PrepareAsync this is the same object as the plan's Beef, so changes to its lists
        /// also change the plan.
        /// </summary>
        private BaselineBeefQuantification baselineBeefQuantification = new BaselineBeefQuantification();

        private bool isOpenYear1 = true;

        private bool isOpenYear2 = true;

        private bool isOpenYear3 = true;

        /// <summary>
        /// Kept in the form "Year N" by TabChanged; OnCreateBeef matches on this exact text to
        /// choose which year list receives a new entry.
        /// </summary>
        private string year = "Year 1";

        private string Uri = "";
        /// <summary>
        /// Holds every loaded entry across all lists, so NavigateToFormAction can find an entry by
        /// id even when it is not on the visible page.
        /// </summary>
        private List<BeefGhg> allBeefs { get; set; } = new List<BeefGhg>();

        /// <summary>
        /// In average mode this is the AverageGhg list itself; otherwise TabChanged fills it with
        /// one page of Year 1.
        /// </summary>
        private List<BeefGhg> beefGhg { get; set; } = new List<BeefGhg>();
        private List<BeefGhg> beefGhgYear2 { get; set; } = new List<BeefGhg>();
        private List<BeefGhg> beefGhgYear3 { get; set; } = new List<BeefGhg>();

        private bool isEditable;

        private BeefGhgDrawer BeefGhgDrawer = default!;
        public string GhgId { get; set; } = default!;
        private bool viewBeefEdit = false;

        /// <summary>
        /// CurrentPage is a single value shared by all three year tabs; TabChanged recomputes
        /// CountPages for whichever tab is active.
        /// </summary>
        int CountPages = 0;
        int CurrentPage = 1;

        int ActivePanelIndex = 0;

        /// <summary>
        /// Takes the plan, the back-link title, an optional entry id and a URL passed on to the
        /// child drawer, then fills the lists and marks the component for re-rendering.
        /// </summary>
        public async Task PrepareAsync(ProjectDesignReviewPlan projectDesignReviewPlan, string backTitle, string ghgId, string url)
        {
            BackTitle = backTitle;
            ProjectDesignReviewPlan = projectDesignReviewPlan;
            GhgId = ghgId;
            Uri = url;
            baselineBeefQuantification = ProjectDesignReviewPlan.BaselineGhgQuantification.Beef;
            if (baselineBeefQuantification.UseAverage)
            {
                beefGhg = baselineBeefQuantification.AverageGhg;
                allBeefs.AddRange(beefGhg);
            }
            else
            {
                beefGhg = baselineBeefQuantification.Year1;
                allBeefs.AddRange(beefGhg);
                beefGhgYear2 = baselineBeefQuantification.Year2;
                allBeefs.AddRange(beefGhgYear2);
                beefGhgYear3 = baselineBeefQuantification.Year3;
                allBeefs.AddRange(beefGhgYear3);
                // allBeefs already holds the full Year 1 list, so cutting beefGhg down to its
                // first page of up to five entries loses nothing needed for the id lookup.
                TabChanged(0);
            }

            // Editing stays enabled for every plan status except "approved".
            isEditable = ProjectDesignReviewPlan.Status != "approved";

            await NavigateToFormAction();
            StateHasChanged();
        }

        /// <summary>
        /// Opens the child drawer straight into its form when the current URL is a beef route. With
        /// an id, the entry is looked up in allBeefs and may be null if no entry matches; without
        /// an id, the drawer opens empty for a new entry.
        /// </summary>
        private async Task NavigateToFormAction() 
        {
            if (NavigationManager.Uri.Contains("/beef/")) 
            {
                viewBeefEdit = true;
                if (!string.IsNullOrEmpty(GhgId))
                {
                    var beef = allBeefs.Where(c => c.Id == GhgId).FirstOrDefault();
                    await BeefGhgDrawer.PrepareAsync(true, BackTitle, beef, Uri, GhgId, true);
                }
                else
                {
                    await BeefGhgDrawer.PrepareAsync(true, BackTitle, null, Uri, null, true);
                }
            }
        }

        /// <summary>
        /// Parses each total_CO2e string with the invariant culture and sums across all entries. If
        /// average mode is on but AverageGhg is empty, the three year lists are summed instead. For
        /// example, totals of "1500" and "250.5" give 1750.5, which is passed to
        /// WeightUnits.KgToTonne.
        /// </summary>
        private double TotalBaselineCO2()
        {
            double emission = 0;

            if (baselineBeefQuantification.UseAverage && baselineBeefQuantification.AverageGhg.Any())
            {
                emission += baselineBeefQuantification.AverageGhg.Sum(x => x.BeefResult.total_emissions.Sum(a => Convert.ToDouble(a.total_CO2e, CultureInfo.InvariantCulture)));
            }
            else
            {
                emission += baselineBeefQuantification.Year1.Sum(x => x.BeefResult.total_emissions.Sum(a => Convert.ToDouble(a.total_CO2e, CultureInfo.InvariantCulture)));
                emission += baselineBeefQuantification.Year2.Sum(x => x.BeefResult.total_emissions.Sum(a => Convert.ToDouble(a.total_CO2e, CultureInfo.InvariantCulture)));
                emission += baselineBeefQuantification.Year3.Sum(x => x.BeefResult.total_emissions.Sum(a => Convert.ToDouble(a.total_CO2e, CultureInfo.InvariantCulture)));
            }

            return Math.Round(WeightUnits.KgToTonne(emission, 2), 2);
        }

        /// <summary>
        /// Re-slices the active tab so that its list shows the newly chosen page.
        /// </summary>
        void CurrentPageChanged(int page)
        {
            CurrentPage = page;
            TabChanged(ActivePanelIndex);
        }

        /// <summary>
        /// Pages the active year in blocks of five. For example, 12 entries give Ceiling(12/5) = 3
        /// pages, and page 3 skips 10 entries and takes the remaining 2. An empty year still
        /// reports one page. An index outside 0 to 2 only changes the year label.
        /// </summary>
        void TabChanged(int index)
        {
            ActivePanelIndex = index;
            year = $"Year {index + 1}";
            int take = 5;
            switch (index)
            {
                case 0:
                    if (baselineBeefQuantification.Year1.Any())
                    {
                        CountPages = (int)Math.Ceiling(baselineBeefQuantification.Year1.Count() / (decimal)take);
                    }
                    else
                    {
                        CountPages = 1;
                    }
                    beefGhg = baselineBeefQuantification.Year1.Skip((CurrentPage - 1) * take).Take(take).ToList();
                    break;
                case 1:
                    if (baselineBeefQuantification.Year2.Any())
                    {
                        CountPages = (int)Math.Ceiling(baselineBeefQuantification.Year2.Count() / (decimal)take);
                    }
                    else
                    {
                        CountPages = 1;
                    }
                    beefGhgYear2 = baselineBeefQuantification.Year2.Skip((CurrentPage - 1) * take).Take(take).ToList();
                    break;
                case 2:
                    if (baselineBeefQuantification.Year3.Any())
                    {
                        CountPages = (int)Math.Ceiling(baselineBeefQuantification.Year3.Count() / (decimal)take);
                    }
                    else
                    {
                        CountPages = 1;
                    }
                    beefGhgYear3 = baselineBeefQuantification.Year3.Skip((CurrentPage - 1) * take).Take(take).ToList();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Uses only the first selected value and points beefGhg at the whole year list rather than
        /// a page. Any other value leaves beefGhg unchanged.
        /// </summary>
        private void OnYearChanged(IEnumerable<string> value)
        {
            var val = value.FirstOrDefault();
            switch (val)
            {
                case "Year 1":
                    beefGhg = baselineBeefQuantification.Year1;
                    break;
                case "Year 2":
                    beefGhg = baselineBeefQuantification.Year2;
                    break;
                case "Year 3":
                    beefGhg = baselineBeefQuantification.Year3;
                    break;
                default:
                    break;
            }
            StateHasChanged();
        }

        /// <summary>
        /// Average mode shows the full AverageGhg list without paging. Switching back re-slices the
        /// active year tab using the current page.
        /// </summary>
        public void ShowBeefQuantification(bool value)
        {
            baselineBeefQuantification.UseAverage = value;

            if (baselineBeefQuantification.UseAverage)
            {
                beefGhg = baselineBeefQuantification.AverageGhg;
            }
            else
            {
                TabChanged(ActivePanelIndex);
            }

            StateHasChanged();
        }

        /// <summary>
        /// An entry with an empty Status counts as a draft. It gets an id if it lacks one. A
        /// GhgIndex of 0 means the entry is not yet in any list, so it is numbered after the last
        /// entry, for example 4 when Year 2 already holds 3, and appended. Entries with a non-zero
        /// index replace the entry with the same id, but only if it is in beefGhg. Entries that
        /// already have a status go to OnActiveBeefGhgChange instead.
        /// </summary>
        private async void OnCreateBeef(BeefGhg ghg)
        {
            if (string.IsNullOrEmpty(ghg.Status))  //create
            {
                ghg.Id = !string.IsNullOrEmpty(ghg.Id) ? ghg.Id : Guid.NewGuid().ToString();
                // Status is always empty in this branch, so every draft ends up as "inProgress".
                ghg.Status = string.IsNullOrEmpty(ghg.Status) ? "inProgress" : ghg.Status;

                if (ghg.GhgIndex == 0)
                {
                    if (baselineBeefQuantification.UseAverage)
                    {
                        ghg.GhgIndex = baselineBeefQuantification.AverageGhg.Count() + 1;
                        baselineBeefQuantification.AverageGhg.Add(ghg);
                    }
                    else
                    {
                        switch (year)
                        {
                            case "Year 1":
                                ghg.GhgIndex = baselineBeefQuantification.Year1.Count() + 1;
                                baselineBeefQuantification.Year1.Add(ghg);
                                break;
                            case "Year 2":
                                ghg.GhgIndex = baselineBeefQuantification.Year2.Count() + 1;
                                baselineBeefQuantification.Year2.Add(ghg);
                                break;
                            case "Year 3":
                                ghg.GhgIndex = baselineBeefQuantification.Year3.Count() + 1;
                                baselineBeefQuantification.Year3.Add(ghg);
                                break;
                            default:
                                break;
                        }
                        // Re-slices the active tab so the appended entry appears if it falls on
                        // the current page.
                        TabChanged(ActivePanelIndex);
                    }
                }
                else
                {
                    var index = beefGhg.FindIndex(d => d.Id == ghg.Id);
                    if (index != -1)
                    {
                        beefGhg[index] = ghg;
                    }
                }

                await OnSaveGhg();
            }
            else
            {
                await OnActiveBeefGhgChange(ghg);
            }
        }

        /// <summary>
        /// Marks the entry "pending" and finds the list that holds it. In average mode that is
        /// beefGhg; otherwise it is the first year list containing the id, falling back to beefGhg.
        /// Nothing is saved unless the id is found.
        /// </summary>
        private async Task OnActiveBeefGhgChange(BeefGhg beefghg)
        {
            beefghg.Status = "pending";
            var ghgs = baselineBeefQuantification.UseAverage ? beefGhg : new[] { baselineBeefQuantification.Year1, baselineBeefQuantification.Year2, baselineBeefQuantification.Year3 }.FirstOrDefault(y => y.Exists(d => d.Id == beefghg.Id)) ?? beefGhg;
            var index = ghgs.FindIndex(d => d.Id == beefghg.Id);
            if (index != -1)
            {
                ghgs[index] = beefghg;
                await OnSaveGhg();

                StateHasChanged();
            }
        }

        /// <summary>
        /// In average mode, makes sure AverageGhg is the list the user has been editing before
        /// saving.
        /// </summary>
        private async Task OnSaveGhg()
        {
            if (baselineBeefQuantification.UseAverage)
            {
                baselineBeefQuantification.AverageGhg = beefGhg;
            }

            await OnSave();
        }

        /// <summary>
        /// Writes the whole beef quantification back into the plan and sends it, keyed
        /// "BaselineBeefQuantification", to the "baselineGhgQuantification/beef" section of the
        /// plan identified by its id and project period.
        /// </summary>
        private async Task OnSave()
        {
            try
            {
                if (baselineBeefQuantification.UseAverage)
                {
                    baselineBeefQuantification.AverageGhg = beefGhg;
                }

                ProjectDesignReviewPlan.BaselineGhgQuantification.Beef = baselineBeefQuantification;

                var result = await Mediatr.Send(new EditPdrpRequestCommand()
                {
                    Id = ProjectDesignReviewPlan.Id,
                    PartitionId = ProjectDesignReviewPlan.ProjectPeriodId,
                    Data = new KeyValuePair<string, object>("BaselineBeefQuantification", ProjectDesignReviewPlan.BaselineGhgQuantification.Beef),
                    Section = "baselineGhgQuantification/beef",
                });

                if (result.Data.IsSuccess)
                {
                    Toaster.Add("Your changes were submitted.", Severity.Success);
                }
                else
                {
                    // A failed result becomes an exception, so both a failed result and a thrown
                    // error end in the same console log and error toast.
                    throw new Exception(result.Data.Message);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                Toaster.Add("We were unable to process your submission. Please, try later.", Severity.Error);
            }
            finally
            {
                // Recomputes editability after every attempt, whether it succeeded or failed.
                isEditable = ProjectDesignReviewPlan.Status != "approved";
            }
        }
    }
}
