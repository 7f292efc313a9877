/*
 * Backs a project location form component whose address can be filled from the project owner's
 * address. Changing useProjectOwnerAddress writes the flag to the bound input model. It then
 * either copies each part of the owner's address into the model or blanks each part, resetting and
 * clearing the matching MudBlazor text fields as it goes. Both branches then raise the parent
 * callback and request a re-render. GetCountryCode updates only the country and re-renders.
 */
using Zaldetor.Web.UI.Commons.Client.Forms.Projects.PIAF.Model;
using Zaldetor.Model.Misc;
using Microsoft.AspNetCore.Components;
using MudBlazor;

namespace Zaldetor.Web.UI.Commons.Client.Forms.Projects.PIAF;
public partial class ProjectLocationForm
{
    /// <summary>
    /// References to text field components that are reset and cleared whenever the owner-address
    /// toggle changes. Country has no such field here and is set only through the model.
    /// </summary>
    private MudTextField<string> PostalCode;
    private MudTextField<string> City;
    private MudTextField<string> State;
    private MudTextField<string> Line1;
    private MudTextField<string> Line2;

    [Parameter] public string Status { get; set; } = string.Empty;
    [Parameter] public bool IsEditable { get; set; } = true;
    [Parameter] public bool ShowLastUpdatedDate { get; set; } = true;
    [Parameter] public ProjectLocationFormModel ProjectLocationInput { get; set; } = new ProjectLocationFormModel();
    [Parameter] public Address ProjectOwnerAddress { get; set; } = new();
    /// <summary>
    /// Invoked with no arguments after every toggle change, so the parent can react to the new
    /// UseProjectOwnerAddress value.
    /// </summary>
    [Parameter] public EventCallback GetUseProjectOwnerAddress{ get; set; }

    /// <summary>
    /// The flag itself is stored on ProjectLocationInput, so the toggle state travels with the
    /// model the parent passes in.
    /// </summary>
    private bool useProjectOwnerAddress
    {
        get => ProjectLocationInput.UseProjectOwnerAddress;
        set
        {
            ProjectLocationInput.UseProjectOwnerAddress = value;
            // When true, each field is reset and cleared before the owner's value is written to
            // the model. When false, the model value is blanked first and the field is reset
            // afterwards.
            if (value)
            {
                #region Address Line 1 Selection
                Line1.ResetAsync();
                Line1.Clear();

                ProjectLocationInput.AddressLine1 = ProjectOwnerAddress.Line1;
                #endregion

                #region Address Line 2 Selection
                Line2.ResetAsync();
                Line2.Clear();

                ProjectLocationInput.AddressLine2 = ProjectOwnerAddress.Line2;
                #endregion

                #region City Selection
                City.ResetAsync();
                City.Clear();

                ProjectLocationInput.City = ProjectOwnerAddress.City;
                #endregion

                #region State selection
                State.ResetAsync();
                State.Clear();

                ProjectLocationInput.State = ProjectOwnerAddress.State;
                #endregion

                #region Country selection
                ProjectLocationInput.Country = ProjectOwnerAddress.Country;
                #endregion

                #region Postal Code selection
                PostalCode.ResetAsync();
                PostalCode.Clear();

                ProjectLocationInput.PostalCode = ProjectOwnerAddress.PostalCode;
                #endregion
            }

            else
            {
                
                #region Address Line 1 Selection
                ProjectLocationInput.AddressLine1 = "";
                Line1.ResetAsync();
                Line1.Clear();
                #endregion

                #region Address Line 2 Selection
                ProjectLocationInput.AddressLine2 = "";
                Line2.ResetAsync();
                Line2.Clear();
                #endregion

                #region City Selection
                ProjectLocationInput.City = "";
                City.ResetAsync();
                City.Clear();

                #endregion

                #region State selection
                ProjectLocationInput.State = "";

                State.ResetAsync();
                State.Clear();
                #endregion

                #region Country selection
                ProjectLocationInput.Country = "";
                #endregion

                #region Postal Code selection
                ProjectLocationInput.PostalCode = "";
                PostalCode.ResetAsync();
                PostalCode.Clear();
                #endregion

     

            }
            GetUseProjectOwnerAddress.InvokeAsync();
            // Re-renders so the fields show the copied or blanked model values.
            StateHasChanged();
        }

    }

    /// <summary>
    /// Sets only Country on the model and leaves every other address part unchanged.
    /// </summary>
    public void GetCountryCode(string value)
    {
        ProjectLocationInput.Country = value;
        StateHasChanged();
    }

}
