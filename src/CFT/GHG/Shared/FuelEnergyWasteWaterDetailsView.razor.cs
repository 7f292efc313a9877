/*
 * Edits a parent's direct energy, machinery, processing, waste-water and storage data inside a
 * dialog, changing the passed-in lists and model in place so the parent sees every edit.
 * OnInitialized sets the waste-water and storage toggles from the incoming data, and the add and
 * remove handlers change the shared lists directly.
 */
using Zaldetor.Web.UI.Commons.Client.CFT.Misc;
using Zaldetor.Web.UI.Commons.Client.CFT.Models.Misc;
using Microsoft.AspNetCore.Components;
using MudBlazor;

namespace Zaldetor.Web.UI.Commons.Client.CFT.GHG.Shared;

public partial class FuelEnergyWasteWaterDetailsView : CommonDialogComponent
{
    bool IsStorageEditable { get; set; } = false;

    [Parameter] public List<DirectEnergyFormModel> DirectEnergy { get; set; } = new();
    [Parameter] public bool IsEditable { get; set; } = true;
    [Parameter] public List<MachineryFormModel> Machinery { get; set; } = new();
    [Parameter] public WasteWaterFormModel WasteWater { get; set; } = new();
    [Parameter] public List<ProcessingFormModel> Processings { get; set; } = new();
    [Parameter] public List<StorageFormModel> Storage { get; set; } = new();
    [Parameter] public GHGEnums GHGType { get; set; }

    protected override void OnInitialized()
    {
        if (WasteWater != null)
        {
            // The waste-water section starts open only when an oxygen demand type other than 0 is
            // already set.
            WasteWater.isWasteWaterEmissions = WasteWater.oxygen_demand_type != 0;
        }
        if (Storage != null)
        {
            // Storage starts open when the parent passed at least one entry.
            IsStorageEditable = Storage.Count() > 0 ? true : false;
        }
    }

    public void ShowWasteWaterEmissions(bool value)
    {
        WasteWater.isWasteWaterEmissions = value;
    }

    public void ShowStorageView(bool value)
    {
        // The flag flips regardless of value; value only sets the first entry's isStorageEnabled.
        // Opening with an empty list adds one blank entry, so there is an entry to edit.
        IsStorageEditable = !IsStorageEditable;
        if (IsStorageEditable && Storage.Count != 1)
        {
            Storage.Add(new StorageFormModel());
        }
        if (Storage.Count > 0)
        {
            Storage[0].isStorageEnabled = value;
        }
    }

    #region DirectEnergyMethods

    public void OnAddDirectEnergy()
    {
        DirectEnergy.Add(new());
    }

    public void OnRemovedDirectEnergy(DirectEnergyFormModel directEnergy)
    {
        DirectEnergy.Remove(directEnergy);
        // Re-renders so the removed row disappears from the dialog.
        StateHasChanged();
    }

    #endregion DirectEnergyMethods

    #region MachineryMethods

    public void OnAddMachinery()
    {
        Machinery.Add(new());
    }

    public void OnRemovedMachinery(MachineryFormModel machinery)
    {
        Machinery.Remove(machinery);
        StateHasChanged();
    }

    #endregion MachineryMethods

    #region ProcessingMethods

    public void OnAddProcessing()
    {
        Processings.Add(new());
    }

    public void OnRemovedProcessing(ProcessingFormModel Processing)
    {
        Processings.Remove(Processing);
        StateHasChanged();
    }
    #endregion ProcessingMethods
}
