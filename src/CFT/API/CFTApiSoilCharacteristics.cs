using Flurl;
using Flurl.Http;

namespace Zaldetor.Web.UI.Commons.Client.CFT.API;

/// <summary>
/// Looks up the soil at a position in a soil-data service: its properties per layer and depth, and its WRB classification.
/// The service's address is the CFTSettings:SoilApiBaseUrl setting.
/// </summary>
public class CFTApiSoilCharacteristics
{
    public string ApiBaseUrl { get; init; }

    public async Task<SoilProperties> GetSoilProperties(double lat, double lng)
    {
        return await ApiBaseUrl
            .AppendPathSegments("properties", "query")
            .SetQueryParams(new { lat, lon = lng })
            .GetJsonAsync<SoilProperties>();
    }

    public async Task<SoilClassification> GetSoilClassification(double lat, double lng)
    {
        return await ApiBaseUrl
            .AppendPathSegments("classification", "query")
            .SetQueryParams(new { lat, lon = lng })
            .GetJsonAsync<SoilClassification>();
    }
}

public class SoilProperties
{
    public SoilLayers properties { get; set; }
}

public class SoilLayers
{
    public List<SoilLayer> layers { get; set; } = new();
}

public class SoilLayer
{
    public string name { get; set; }
    public List<SoilDepth> depths { get; set; } = new();
}

public class SoilDepth
{
    public string label { get; set; }
    public SoilValues values { get; set; } = new();
}

public class SoilValues
{
    public double? mean { get; set; }
}

public class SoilClassification
{
    public string wrb_class_name { get; set; }
}
