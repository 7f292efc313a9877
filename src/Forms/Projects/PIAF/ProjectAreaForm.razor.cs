/*
 * Lets the user edit a project's area: a list of field entries, their reported areas, a running
 * total, an acre or hectare display unit and one boundaries upload. OnParametersSet normalizes the
 * incoming model first, making sure there is at least one field and that the unit string and the
 * isAcre/isHectar flags agree. Later handlers change the shared ProjectAreaFormModelInput in
 * place, so the parent sees every edit. Whenever field areas change, the total is recomputed from
 * them. Download requests are passed up to the parent's callback.
 */
using Zaldetor.Web.UI.Commons.Client.Forms.Projects.PIAF.Model;
using Zaldetor.Web.UI.Commons.Client.Input;
using Zaldetor.Web.UI.Commons.Client.Shared.Misc;
using Zaldetor.Web.UI.Commons.Client.Validation;
using Zaldetor.Web.UI.Shared.Geometry;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Zaldetor.Web.UI.Commons.Client.Forms.Projects.PIAF
{
    public partial class ProjectAreaForm
    {
        private const string InfoIcon = "<path d=\"M0 0h24v24H0V0z\" fill=\"none\"/><path d=\"M11 7h2v2h-2zm0 4h2v6h-2zm1-9C6.48 2 2 6.48 2 12s4.48 10 10 10 10-4.48 10-10S17.52 2 12 2zm0 18c-4.41 0-8-3.59-8-8s3.59-8 8-8 8 3.59 8 8-3.59 8-8 8z\"/>";

        private const string DownloadIcon = "<g><path d=\"M0,0h24v24H0V0z\" fill=\"none\"/></g><g><path d=\"M18,2h-8L4,8v12c0,1.1,0.9,2,2,2h12c1.1,0,2-0.9,2-2V4C20,2.9,19.1,2,18,2z M12,17l-4-4h3V9.02L13,9v4h3L12,17z\"/></g>";

        [Parameter]
        public EventCallback OnDownloadProjectBoundaries { get; set; }

        [Parameter]
        public ProjectAreaFormModel ProjectAreaFormModelInput { get; set; } = new();

        [Inject]
        private ISnackbar Toaster { get; set; }

        [Parameter]
        public bool IsEditable { get; set; } = true;

        /// <summary>
        /// The number of fields the user asked for. It starts at 1 to match the single blank field
        /// added when the model arrives with none.
        /// </summary>
        private int fieldCount = 1;

        /// <summary>
        /// The visibility of the item is controlled by IsVisible. 
        /// </summary>
        bool visible;

        DialogOptions dialogOptions = new DialogOptions() { CloseButton = true, MaxWidth = MaxWidth.Medium, FullWidth = true };

        private FileUpload fileUpload = new();

        /// <summary>
        /// Only sets the flag; nothing in this class sets it back to false.
        /// </summary>
        void OpenVideoDialog()
        {
            visible = true;
        }

        ProjectAreaFieldFormModel.ProjectAreaFieldFluentValidator fieldFluentValidator = new ();

        /// <summary>
        /// This can run on every parameter update. The field list is only padded when it is empty,
        /// so existing fields are never replaced. A unit that is neither "hectare" nor "acre",
        /// including null, falls back to acre and is written back into the model.
        /// </summary>
        protected override void OnParametersSet()
        {            
            if( ProjectAreaFormModelInput.Fields.Count() > 0) { 
                fieldCount = ProjectAreaFormModelInput.Fields.Count();
            } else {
                ProjectAreaFormModelInput.Fields.Add(new ProjectAreaFieldFormModel() { Id = Guid.NewGuid().ToString() });
            }

            if (ProjectAreaFormModelInput.DisplayUnit == "hectare")
            {
                isHectar = true;
                isAcre = false;
            } else if (ProjectAreaFormModelInput.DisplayUnit == "acre")
            {
                isAcre = true;
                isHectar = false;
            }
            else
            {
                isAcre = true;
                isHectar = false;
                ProjectAreaFormModelInput.DisplayUnit = "acre";
            }
        }

        /// <summary>
        /// Makes the field list match the requested count. For example, going from 3 to 5 appends 2
        /// fields with new Guid ids, and going from 3 to 1 keeps only the first field. The total is
        /// then re-summed without rounding.
        /// </summary>
        private void OnEventChange(int value)
        {
            fieldCount = value;

            var changeBy = fieldCount - ProjectAreaFormModelInput.Fields.Count();
            if (changeBy > 0)
            {
                for (int i=0; i< changeBy; i++)
                {
                    ProjectAreaFormModelInput.Fields.Add(new ProjectAreaFieldFormModel() { Id = Guid.NewGuid().ToString() });
                }
            } else
            {
                ProjectAreaFormModelInput.Fields = ProjectAreaFormModelInput.Fields.Take(fieldCount).ToList();
            }

            ProjectAreaFormModelInput.TotalArea = ProjectAreaFormModelInput.Fields.Sum(f => f.ReportedArea);
        }

        private bool isAcre;
        private bool isHectar;

        /// <summary>
        /// An empty list clears the stored file. Otherwise validation is called with a count of 1,
        /// four zip MIME types and a limit of 10. Any exception it throws shows a toast, clears the
        /// upload and keeps the previous BoundariesFile.
        /// </summary>
        private void OnInputFileChangedProjectArea(List<IBrowserFile> files)
        {
            if (files.Count() > 0)
            {
                try
                {
                    FileValidator.Validate(files, 1,
                        new[] { "application/zip", "application/octet-stream", "multipart/x-zip", "application/x-zip-compressed" }, 10d);
                }
                catch
                {
                    Toaster.Add("For the project area boundaries file, please upload a single .zip file that does not exceed 10MB.", Severity.Normal, configure: null, "");
                    fileUpload.Clear(files);
                    return;
                }
                ProjectAreaFormModelInput.BoundariesFile = files[0];
            } 
            else
            {
                ProjectAreaFormModelInput.BoundariesFile = null;
            }
        }

        private async Task OnDownloadBoundaries()
        {
            await OnDownloadProjectBoundaries.InvokeAsync();
        }

        /// <summary>
        /// The suffix depends only on isAcre, so any state other than acre reads as hectares. For
        /// example, a total of 12.5 in acres gives "Total: 12.5 Acres".
        /// </summary>
        private string SetMetricLabel()
        {
            var metricLabel = $"Total: {ProjectAreaFormModelInput.TotalArea}";

            if (isAcre == true)
            {
                metricLabel += " Acres";
            }
            else
            {
                metricLabel += " Hectares";
            }

            return metricLabel;
        }

        /// <summary>
        /// Returning early when the unit is unchanged stops the areas from being converted twice.
        /// Any type other than "acre" selects hectare. Every field's ReportedArea is converted into
        /// the new unit, and the total is rounded to 2 decimals away from zero, so a sum of 3.456
        /// becomes 3.46.
        /// </summary>
        private void OnClick(string type)
        {
            if (ProjectAreaFormModelInput.DisplayUnit == type)
            {
                return;
            }

            if (type == "acre")
            {
                ProjectAreaFormModelInput.DisplayUnit = "acre";
                isAcre = true;
                isHectar = false;
            }
            else
            {
                ProjectAreaFormModelInput.DisplayUnit = "hectare";
                isAcre = false;
                isHectar = true;
            }

            if (isAcre)
            {
                ProjectAreaFormModelInput.Fields.ForEach(f => f.ReportedArea = AreaUnitConverter.HectareToAcre(f.ReportedArea));
            }

            if (isHectar)
            {
                ProjectAreaFormModelInput.Fields.ForEach(f => f.ReportedArea = AreaUnitConverter.AcreToHectare(f.ReportedArea));
            }

            ProjectAreaFormModelInput.TotalArea = Math.Round(ProjectAreaFormModelInput.Fields.Sum(f => f.ReportedArea), digits: 2, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// Stores the edited value on the given field, then rebuilds the total from all fields with
        /// the same 2-decimal rounding used when the unit is switched.
        /// </summary>
        private void OnReportedAreaChanged(double value, ProjectAreaFieldFormModel field)
        {
            field.ReportedArea = value;
            ProjectAreaFormModelInput.TotalArea = Math.Round(ProjectAreaFormModelInput.Fields.Sum(f => f.ReportedArea), digits: 2, MidpointRounding.AwayFromZero);
        }
    }
}
