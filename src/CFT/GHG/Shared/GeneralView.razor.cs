/*
 * Keeps the field-selection state of a GHG quantification form and derives the farm's location and
 * soil characteristics from the chosen fields. On each parameter set it rebuilds the selectable
 * list from the project area and the GHG field lists, and copies country and state into the farm
 * model. Toggling a field through SetLatLong updates GhgFields, reports the remaining field names
 * through OnFieldSelect, then recomputes coordinates. SetCoordinates finds each boundary's center
 * and asks GetSoilCharacteristics for a class per center. It writes latitude, longitude and soil
 * characteristics to Farm only when exactly one distinct class results.
 */
using Zaldetor.Model.CFT.Misc;
using Zaldetor.Model.Projects;
using Zaldetor.Model.Projects.PDRP;
using Zaldetor.Web.UI.Commons.Client.CFT.API;
using Zaldetor.Web.UI.Commons.Client.CFT.Misc;
using Zaldetor.Web.UI.Commons.Client.CFT.Models.Crops;
using Zaldetor.Web.UI.Commons.Client.CFT.Models.Misc;
using Zaldetor.Web.UI.Commons.Client.Forms.Projects.PIN.Model;
using Zaldetor.Web.UI.Commons.Client.Helper;
using Zaldetor.Web.UI.Commons.Client.Import.ShapefileParser;
using Zaldetor.Web.UI.Shared;
using GoogleMapsComponents.Maps;
using Microsoft.AspNetCore.Components;
using MudBlazor;

namespace Zaldetor.Web.UI.Commons.Client.CFT.GHG.Shared;

public partial class GeneralView
{
    #region Members

    /// <summary>
    /// Set true while SetCoordinates queries the soil services and cleared before the re-render.
    /// </summary>
    private bool isLoading;

    /// <summary>
    /// Set by OnLinkClick and cleared by Close.
    /// </summary>
    private bool visible;

    private List<ProjectAreaField> projectAreaFields = new();

    private List<SelectModel> fieldList = new();

    /// <summary>
    /// Stamped on SelectModel entries only in the branch where every field counts as selected.
    /// </summary>
    private string type = "ReadOnly";

    /// <summary>
    /// Maps a numeric code to the Content of the SoilSelect.SoilDrainage entry whose Code equals
    /// its string form, so 3 matches Code "3"; zero, negative or unmatched codes give an empty
    /// string.
    /// </summary>
    private Func<int, string> drainage = p =>
    {
        if (p <= 0)
        {
            return string.Empty;
        }

        return SoilSelect.SoilDrainage.Where(c => c.Code == p.ToString()).FirstOrDefault()?.Content ?? string.Empty;
    };

    /// <summary>
    /// With BackdropClick off, clicking outside does not dismiss the dialog; the close button does.
    /// </summary>
    private DialogOptions dialogOptions = new()
    {
        CloseButton = true,
        BackdropClick = false,
        MaxWidth = MaxWidth.ExtraExtraLarge,
        FullWidth = true
    };

    #endregion

    #region Parameters

    [Parameter] public FarmFormModel Farm { get; set; } = new();

    [Parameter] public SoilFormModel Soil { get; set; } = new();

    [Parameter] public FormAction FormAction { get; set; }

    [Parameter] public bool IsEditable { get; set; } = true;

    [Parameter] public string GHGType { get; set; } = string.Empty;

    [Parameter] public List<GhgField> GhgSelectedField { get; set; } = new();

    [Parameter] public List<GhgField> GhgFields { get; set; } = new();

    [Parameter] public ProjectDesignReviewPlan ProjectDesignReviewPlan { get; set; } = new();

    [Parameter] public EventCallback<List<string>> OnFieldSelect { get; set; }

    #endregion

    #region Inject

    [Inject] private ISnackbar Toaster { get; set; }

    [Inject] private CFTApiSoilCharacteristics CFTApiSoilCharacteristics { get; set; }

    #endregion

    #region Methods

    private void OnLinkClick()
    {
        visible = true;
    }

    private void Close()
    {
        visible = false;
    }

    /// <summary>
    /// fieldList is rebuilt from scratch on every parameter set, so selection state is taken from
    /// GhgFields and GhgSelectedField, not from earlier toggles.
    /// </summary>
    protected override void OnParametersSet()
    {
        // seed the field list
        fieldList = new List<SelectModel>();

        // get project area fields
        projectAreaFields = ProjectDesignReviewPlan.ProjectArea.Fields;

        //get farm country and territory
        Farm.country = ProjectDesignReviewPlan.ProjectLocation.Country;
        // Country and territory are overwritten from the project location on every parameter set,
        // discarding any earlier values in Farm.
        Farm.territory = ProjectDesignReviewPlan.ProjectLocation.State;

        // check if fields are checked or unchecked
        if (GhgSelectedField.Count == projectAreaFields.Count)
        {
            //all fields are true
            foreach (var ghgField in GhgFields)
            {
                //add existing field in project area
                if (fieldList.FindIndex(c => c.Code == ghgField.FieldId) < 0)
                {
                    // Reached when GhgSelectedField has as many entries as the project area has
                    // fields; only counts are compared, not ids. Entries come from GhgFields, all
                    // marked selected, and a FieldId already added is skipped, so duplicates yield
                    // one entry.
                    fieldList.Add(new SelectModel
                    {
                        IsSelected = true,
                        Type = type,
                        Code = ghgField.FieldId ?? string.Empty,
                        Content = ghgField.FieldName ?? string.Empty
                    });
                }
            }
        }
        else
        {
            // when selected not equal fields, but check it again
            //add new field and seed with all field in project area
            foreach (var f in projectAreaFields)
            {
                // check if selected field is true
                var t = GhgFields.FindIndex(c => c.FieldId == f.Id) >= 0;

                //add existing field in project area
                if (fieldList.FindIndex(c => c.Code == f.Id) < 0)
                {
                    // Every project-area field gets one entry, checked only if its Id appears in
                    // GhgFields; a repeated Id is added once.
                    fieldList.Add(new SelectModel
                    {
                        IsSelected = t,
                        Code = f.Id,
                        Content = f.Name
                    });
                }
            }

            //check existing selected fields but not in GHG fields
            foreach (var ghgField in GhgSelectedField)
            {
                // A field present in GhgSelectedField and the project area but missing from
                // GhgFields is dropped from the list, rather than shown unchecked.
                var fields = fieldList.Where(c => c.Code == ghgField.FieldId).FirstOrDefault();

                //check if selected
                var _fields = GhgFields.Where(Field => Field.FieldId == ghgField.FieldId).FirstOrDefault();

                //remove in list if not in GHG fields
                if (fields != null && _fields == null)
                {
                    fieldList.Remove(fields);
                }
            }
        }
    }

    /// <summary>
    /// An id not found in fieldList makes the whole call a no-op: no list change, callback or
    /// coordinate update.
    /// </summary>
    private async void SetLatLong(bool value, string id, string name)
    {
        //find in selected list
        var index = fieldList.FindIndex(c => c.Code == id);

        if (index >= 0)
        {
            //set the value and add in list
            fieldList[index].IsSelected = value;

            if (fieldList[index].IsSelected)
            {
                // Selecting appends a new GhgField without checking whether one with this id is
                // already in GhgFields.
                GhgFields.Add(new GhgField { FieldId = fieldList[index].Code, FieldName = fieldList[index].Content });
            }
            else
            {
                //get from selecte GHG, find Id. remove when false
                var _field = GhgFields.Where(c => c.FieldId == id).FirstOrDefault();
                // Deselecting removes only the first matching entry from each of GhgFields and
                // GhgSelectedField.
                var field_select = GhgSelectedField.Where(c => c.FieldId == id).FirstOrDefault();

                if (_field != null)
                {
                    GhgFields.Remove(_field);
                }

                if (field_select != null)
                {
                    GhgSelectedField.Remove(field_select);
                }
            }

            // Only non-empty names reach the callback; the conditional inside Select therefore
            // always yields the name itself.
            await OnFieldSelect.InvokeAsync(GhgFields.Where(x => !string.IsNullOrEmpty(x.FieldName))
                .Select(c => !string.IsNullOrEmpty(c.FieldName) ? c.FieldName : string.Empty).ToList());

            // Coordinates and soil characteristics are recomputed after every toggle, deselection
            // included.
            await SetCoordinates();
        }
    }
    
    /// <summary>
    ///  set the max min latitude and longitude, and the center coordinate
    /// </summary>
    private async Task SetCoordinates()
    {
        isLoading = true;
        var centerLatLng = new List<LatLngLiteral>();
        var characteristics = new List<string>();

        // With no GhgFields the Farm values are left untouched; only the loading flag is reset and
        // the view refreshed.
        if (GhgFields != null && GhgFields.Count > 0)
        {
            // Iterates a copy, so changes to GhgFields while awaiting the soil lookups do not
            // break the enumeration.
            foreach (var ghgField in GhgFields.ToList())
            {
                // A GhgField whose id is not in the project area falls back to an empty field,
                // which contributes no centers.
                var field =
                    ProjectDesignReviewPlan.ProjectArea.Fields.Where(c => c.Id == ghgField.FieldId).FirstOrDefault() ??
                    new ProjectAreaField();

                if (field.Boundaries.Count > 0)
                {
                    foreach (var boundaries in field.Boundaries)
                    {
                        // Each boundary polygon yields its own center and soil lookup, so a field
                        // with two boundaries adds two centers.
                        var coord = ShapeFileReader.GetCentralGeoCoordinate(boundaries.Boundaries.ToGoogleCoordinates());
                        centerLatLng.Add(coord);

                        var match = await GetSoilCharacteristics(coord);
                        if (!string.IsNullOrEmpty(match))
                        {
                            // Empty results (failed or unmatched lookups) are ignored and repeated
                            // classes collapse to one.
                            if (!characteristics.Contains(match))
                            {
                                characteristics.Add(match);
                            }
                        }
                    }
                }
            }

            // More than one distinct class blocks the update: an error is shown and Farm keeps its
            // previous coordinates and soil value.
            if (characteristics.Count > 1)
            {
                Toaster.Add(
                    "These fields do not have a matching soil characteristics. Please, provide separate GHG quantifications for them.",
                    Severity.Error);
            }
            else if (characteristics.Count == 1)
            {
                // The farm position is the center of all boundary centers, rounded to three
                // decimals away from zero, so 45.12351 becomes 45.124.
                var latLong = ShapeFileReader.GetCentralGeoCoordinate(centerLatLng);
                Farm.latitude = Math.Round(latLong.Lat, 3, MidpointRounding.AwayFromZero);
                Farm.longitude = Math.Round(latLong.Lng, 3, MidpointRounding.AwayFromZero);
                Farm.soil_characteristics = characteristics.FirstOrDefault() ?? string.Empty;
            }
        }

        // Reset on every path, including when no fields or conflicting classes were found.
        isLoading = false;

        StateHasChanged();
    }

    /// <summary>
    /// Returns the Content of a SoilSelect.SoilCharacteristics entry with code "1" to "6", or an
    /// empty string when the data is missing or a call fails.
    /// </summary>
    private async Task<string> GetSoilCharacteristics(LatLngLiteral latLng)
    {
        string _soilCharacteristics = string.Empty;
        // WRB class names that map to code "5"; any other class name except the three handled
        // explicitly maps to code "6".
        var probableSoils = new List<string>
        {
            "Leptosols",
            "Vertisols",
            "Kastanozems",
            "Chernozems",
            "Phaeozems",
            "Luvisols",
            "Alisols",
            "Albeluvisols",
            "Solonetz",
            "Calcisols",
            "Gypsisols",
            "Umbrisols",
            "Cambisols",
            "Regosols",
        };

        try
        {
            // The soil properties at the point are queried first; the classification service is
            // called only when the texture test below does not apply.
            var soilProp = await CFTApiSoilCharacteristics.GetSoilProperties(latLng.Lat, latLng.Lng);

            if (soilProp.properties != null && soilProp.properties.layers.Count() > 0)
            {
                // Means come from the first depth of the "clay" and "sand" layers; a missing layer
                // gives null, and comparisons with null are false, so the classification path is
                // taken.
                var clayMean = soilProp.properties.layers.Where(c => c.name == "clay")?.FirstOrDefault()?.depths
                    ?.FirstOrDefault()?.values.mean;
                var sandMean = soilProp.properties.layers.Where(c => c.name == "sand")?.FirstOrDefault()?.depths
                    ?.FirstOrDefault()?.values.mean;

                // Sandy, low-clay soil takes code "1" without a classification call: sand 75 with
                // clay 5 qualifies, sand 75 with clay 10 does not.
                if (sandMean > 70 && clayMean < 8)
                {
                    _soilCharacteristics = SoilSelect.SoilCharacteristics.Where(c => c.Code == "1")?.FirstOrDefault()
                        ?.Content ?? string.Empty;
                }
                else
                {
                    var soilClass = await CFTApiSoilCharacteristics.GetSoilClassification(latLng.Lat, latLng.Lng);

                    if (soilClass != null)
                    {
                        if (!string.IsNullOrEmpty(soilClass.wrb_class_name))
                        {
                            // Gleysols, Andosols and Podzols map to codes "2", "3" and "4".
                            switch (soilClass.wrb_class_name)
                            {
                                case "Gleysols":
                                    _soilCharacteristics = SoilSelect.SoilCharacteristics.Where(c => c.Code == "2")
                                        ?.FirstOrDefault()
                                        ?.Content ?? string.Empty;
                                    break;

                                case "Andosols":
                                    _soilCharacteristics = SoilSelect.SoilCharacteristics.Where(c => c.Code == "3")
                                        ?.FirstOrDefault()
                                        ?.Content ?? string.Empty;
                                    break;

                                case "Podzols":
                                    _soilCharacteristics = SoilSelect.SoilCharacteristics.Where(c => c.Code == "4")
                                        ?.FirstOrDefault()
                                        ?.Content ?? string.Empty;
                                    break;

                                default:
                                    // Listed classes take code "5" and leave the switch here;
                                    // every other class name falls through to code "6".
                                    if (probableSoils.Contains(soilClass.wrb_class_name))
                                    {
                                        _soilCharacteristics =
                                            SoilSelect.SoilCharacteristics.Where(c => c.Code == "5")?.FirstOrDefault()
                                                ?.Content ?? string.Empty;
                                        break;
                                    }

                                    _soilCharacteristics =
                                        SoilSelect.SoilCharacteristics.Where(c => c.Code == "6")?.FirstOrDefault()
                                            ?.Content ?? string.Empty;
                                    break;
                            }
                        }
                    }
                }
            }
        }
        catch
        {
            // notify the user that the soil characteristics could not be retrieved
            Toaster.Add("Unable to retrieve the soil characteristics for the selected field.", Severity.Error);
        }

        // Any exception shows an error toast once per coordinate and returns an empty string,
        // which SetCoordinates skips.
        return _soilCharacteristics;
    }

    #endregion
}
