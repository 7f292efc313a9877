/*
 * Blazor form component holding fertiliser, pesticide, flooding and green-manure inputs passed in
 * by a parent. The add and remove handlers change the parameter lists in place, so a parent that
 * passed its own list instances sees the same entries.
 */
using Zaldetor.Web.UI.Commons.Client.CFT.Misc;
using Zaldetor.Web.UI.Commons.Client.CFT.Models.Misc;
using Zaldetor.Web.UI.Commons.Client.CFT.Models.Rices;
using Zaldetor.Web.UI.Commons.Client.CFT.Rices;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;

namespace Zaldetor.Web.UI.Commons.Client.CFT.GHG.Shared
{
    public partial class FertiliserInputsDetailsView : CommonDialogComponent
    {
        [Parameter]
        public bool IsShowNPKError { get; set; }

        [Parameter]
        public GHGEnums GHGType { get; set; }

        private bool isGreenmanure;

        [Parameter]
        public List<FertiliserFormModel> Fertilisers { get; set; } = new List<FertiliserFormModel>();

        [Parameter]
        public bool IsEditable { get; set; } = true;

        [Parameter]
        public List<PesticideFormModel> Pesticides { get; set; } = new List<PesticideFormModel>();

        [Parameter]
        public string NPKError { get; set; } = string.Empty;

        [Parameter]
        public FloodingFormModel Flooding { get; set; } = new FloodingFormModel();

        [Parameter]
        public GreenManureFormModel GreenManure { get; set; } = new GreenManureFormModel();

        protected override void OnInitialized()
        {
            // Set only once at initialization, so later changes to GreenManure do not update it;
            // an amount of 0 gives false, and 2.5 gives true.
            this.isGreenmanure = GreenManure.amount.Value > 0.0;
        }

        public void OnAddFertiliser()
        {
            Fertilisers.Add(new FertiliserFormModel());
        }

        public void OnAddPesticide()
        {
            Pesticides.Add(new PesticideFormModel());
        }

        public void OnRemovedFertiliser(FertiliserFormModel fertiliser)
        {
            Fertilisers.Remove(fertiliser);
            // Asks for a re-render so the removed row leaves the view.
            StateHasChanged();
        }

        public void OnRemovePesticide(PesticideFormModel pesticide)
        {
            Pesticides.Remove(pesticide);
            StateHasChanged();
        }
    }
}
