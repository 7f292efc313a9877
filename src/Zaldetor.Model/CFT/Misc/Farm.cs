/*
 * Farm location and climate, used by the beef, crop and dairy inputs. Latitude and longitude are
 * nullable doubles, so missing coordinates stay null.
 */
namespace Zaldetor.Model.CFT.Misc;

public class Farm
{
    public string slug { get; set; }
    public string country { get; set; }
    public string territory { get; set; }
    public string climate { get; set; }
    public Common average_temperature { get; set; } = new();
    public string farm_identifier { get; set; }
    public string soil_characteristics { get; set; }
    public double? latitude { get; set; }
    public double? longitude { get; set; }
}
