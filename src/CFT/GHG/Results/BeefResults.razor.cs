/*
 * Takes two uploaded JSON files, sorts each into farm input data or calculator results, and checks
 * the input data against the freshly fetched stored record. CompareBeefResults collects
 * mismatching field names from per-section comparers. Only when both kinds of file were read,
 * neither failed to parse and no field differs are the results stored on BeefGhg, its status set
 * to "computed" and OnCompute raised. Every other outcome only shows error toasts.
 */
using Zaldetor.CosmosDB.Extensions;
using Zaldetor.Model.CFT.Beefs;
using Zaldetor.Web.UI.Commons.Client.CFT.Result;
using Zaldetor.Web.UI.Commons.Client.CFT.Result.BeefDataSimplificationModel;
using Zaldetor.Web.UI.Commons.Client.Units;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using MudBlazor;
using Newtonsoft.Json;

namespace Zaldetor.Web.UI.Commons.Client.CFT.GHG.Results
{
    public partial class BeefResults : ComponentBase
    {
        [Inject] private ISnackbar Toaster { get; set; } = null!;

        /// <summary>
        /// Raised only after a fully matching upload, carrying the record with its new results and
        /// status.
        /// </summary>
        [Parameter] public EventCallback<BeefGhg> OnCompute { get; set; }

        /// <summary>
        /// Called on every upload, so the comparison and the saved result use the latest stored
        /// record, not the earlier parameter value.
        /// </summary>
        [Parameter] public required Func<Task<BeefGhg>> GetBeefData { get; set; }

        /// <summary>
        /// A Status of "computed" makes the markup show the totals and per-source table.
        /// </summary>
        [Parameter] public BeefGhg BeefGhg { get; set; } = new();

        protected async Task OnUploadResult(InputFileChangeEventArgs e)
        {
            // Checked before anything is read; three files or one file stop here.
            if (e.GetMultipleFiles().Count() != 2)
            {
                Toaster.Add("Please upload 2 files, data and result json.", Severity.Error);
                StateHasChanged();
                return;
            }
            BeefResult result = new BeefResult();
            List<string> errorList = new List<string>();
            // These flags record which kind of file was read and whether any failed, so the checks
            // after the loop can reject incomplete uploads.
            bool dataCompared = false;
            bool resultLoaded = false;
            bool parseFailed = false;
            BeefGhg = await GetBeefData();
            foreach (var file in e.GetMultipleFiles())
            {
                // Each file may be at most 512000 bytes.
                using var stream = file.OpenReadStream(512000);
                using var ms = new MemoryStream();
                try
                {
                    await stream.CopyToAsync(ms);
                }
                catch
                {
                    Toaster.Add("The uploaded file could not be read.", Severity.Error);
                    return;
                }
                stream.Close();
                byte[] data = ms.ToArray();
                ms.Close();
                // Bytes are decoded as UTF-8 and newlines removed before parsing.
                string json = System.Text.Encoding.UTF8.GetString(data).Replace("\n", string.Empty);
                try
                {
                    // A file counts as results only if its text contains "total_emissions"; any
                    // other file is treated as input data.
                    if (!json.Contains("total_emissions"))
                    {
                        var beefExternalData = JsonConvert.DeserializeObject<List<BeefDataSimplifiedModel>>(json) ?? new List<BeefDataSimplifiedModel>();
                        // Only the first element is used; an empty array makes this index throw,
                        // which the catch handles like a parse failure.
                        var importedObject = beefExternalData[0];
                        // Replaces rather than appends, so only the last data file's mismatches
                        // count.
                        errorList = CompareBeefResults(importedObject, BeefGhg.BeefData);
                        dataCompared = true;
                    }
                    else
                    {
                        var results = JsonConvert.DeserializeObject<List<BeefResult>>(json) ?? new List<BeefResult>();
                        result = results[0];
                        resultLoaded = true;
                    }
                }
                catch
                {
                    // Any failure blocks saving, and each failing file adds its own toast.
                    parseFailed = true;
                    Toaster.Add("Sorry, but the results you try to import are based on a field that does not correspond to the field in our system.", Severity.Error);
                }
            }
            if (parseFailed)
            {
                StateHasChanged();
                return;
            }
            // Example: two data files set dataCompared but leave resultLoaded false, so the upload
            // is rejected here.
            if (!dataCompared || !resultLoaded)
            {
                Toaster.Add("Please upload 2 files, data and result json.", Severity.Error);
                StateHasChanged();
                return;
            }
            if (errorList.Count == 0)
            {
                BeefGhg.BeefResult = result;
                BeefGhg.Status = "computed";
                await OnCompute.InvokeAsync(BeefGhg);
            }
            else
            {
                // One toast per mismatching field; nothing is saved.
                foreach (string fieldName in errorList)
                {
                    Toaster.Add("Sorry, but the results you try to import are based on a field " + fieldName + " that does not correspond to the field in our system.", Severity.Error);
                }
            }
            StateHasChanged();
        }

        private List<string> CompareBeefResults(BeefDataSimplifiedModel externaldata, BeefData internaldata)
        {
            List<string> errorList = new List<string>();
            errorList.AddRange(GHGResultDataSimplification.CompareBeefGeneral(externaldata.general, internaldata.general));
            errorList.AddRange(GHGResultDataSimplification.CompareBeefProduction(externaldata.beef_production, internaldata.beef_production));
            // Herd sections with no animals and grazing rows with category 0 are dropped on both
            // sides before comparing.
            errorList.AddRange(GHGResultDataSimplification.CompareBeefHerdSection
                (externaldata.herd_sections.Where(h => h.animals > 0).ToList(), internaldata.herd_sections.Where(h => h.animals > 0).ToList()));
            errorList.AddRange(GHGResultDataSimplification.CompareBeefGrazings
                (externaldata.grazing.Where(h => h.category > 0).ToList(), internaldata.grazing.Where(h => h.category > 0).ToList()));
            errorList.AddRange(GHGResultDataSimplification.CompareBeefFertilisers(externaldata.fertilisers, internaldata.fertilisers));
            // The stored record's feed_approach, not the uploaded one, picks which feed comparer
            // runs.
            errorList.AddRange(internaldata.general.feed_approach == "average" ?
                GHGResultDataSimplification.CompareAverageBeefFeedComponent(externaldata.feed_components, internaldata.feed_components)
                : GHGResultDataSimplification.CompareBeefFeedComponent(externaldata.feed_components, internaldata.feed_components));
            errorList.AddRange(GHGResultDataSimplification.CompareBeefManures(externaldata.manure, internaldata.manure));
            errorList.AddRange(GHGResultDataSimplification.CompareBeefBeddings(externaldata.bedding, internaldata.bedding));
            errorList.AddRange(GHGResultDataSimplification.CompareBeefDirectEnergys(externaldata.direct_energy, internaldata.direct_energy));
            errorList.AddRange(GHGResultDataSimplification.CompareBeefTransports(externaldata.transport, internaldata.transport));
            return errorList;
        }
    }
}
