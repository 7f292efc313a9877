/*
 * Wraps a Google geocoder for reverse geocoding coordinates into an Address and forward geocoding
 * an address string into a latitude-longitude pair. The API key comes from a configuration section
 * when the service is built. AddGeocoder registers one shared instance, so both methods use the
 * same geocoder.
 */
using Geocoding;
using Geocoding.Google;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;

namespace Zaldetor.Web.UI.Commons.Client.Geocode;

public class GeocoderService
{
    public class Address
    {
        public string Line1 {get; set;} = "";
        public string Line2 {get; set;} = "";
        public string City {get; set;} = "";
        public string State {get; set;} = "";
        public string Country {get; set;} = "";
        public string PostalCode {get; set;} = "";
        public double Latitude {get; set;}
        public double Longitude {get; set;}
    }

    private GoogleGeocoder geocoder;

    /// <summary>
    /// The section's own Value is used as the API key, so it must be a leaf entry holding the key
    /// string.
    /// </summary>
    public GeocoderService(IConfigurationSection configurationSection)
    {
        geocoder = new GoogleGeocoder()
        {
            ApiKey = configurationSection.Value
        };
    }
    
    public async Task<Address> AddressForCoordinateAsync(double latitude, double longitude) 
    {
        var response = await geocoder.ReverseGeocodeAsync(latitude, longitude);

        Address address = new() {};

        // Each query skips partial matches and projects that address's component of one type; the
        // checks below look only at the first such result, so a component it lacks becomes an
        // empty string even if a later result has it.
        var address_lines = response.Where(a => !a.IsPartialMatch).Select(a => a[GoogleAddressType.Route]);
        var address_routes = response.Where(a => !a.IsPartialMatch).Select(a => a[GoogleAddressType.Premise]);
        var address_streets = response.Where(a => !a.IsPartialMatch).Select(a => a[GoogleAddressType.StreetNumber]);
        var address_locals = response.Where(a => !a.IsPartialMatch).Select(a => a[GoogleAddressType.Locality]);
        var address_states = response.Where(a => !a.IsPartialMatch).Select(a => a[GoogleAddressType.AdministrativeAreaLevel1]);
        var address_countries = response.Where(a => !a.IsPartialMatch).Select(a => a[GoogleAddressType.Country]);
        var address_postal_codes = response.Where(a => !a.IsPartialMatch).Select(a => a[GoogleAddressType.PostalCode]);

        // Line1 joins street number and route, so "12" and "Main St" give "12 Main St"; without a
        // route it falls back to the premise name, then to an empty string.
        if(address_lines.FirstOrDefault() != null) {
            if(address_streets.FirstOrDefault() != null) {
                address.Line1 = address_streets.First().LongName + " ";
            }
            address.Line1 += address_lines.First().LongName;
        } else {
            address.Line1 = address_routes.FirstOrDefault() != null ? address_routes.First().LongName : "";
        }
        address.City = address_locals.FirstOrDefault() != null ? address_locals.First().LongName : "";
        address.State = address_states.FirstOrDefault() != null ? address_states.First().LongName : "";
        address.Country = address_countries.FirstOrDefault() != null ? address_countries.First().LongName : "";
        address.PostalCode = address_postal_codes.FirstOrDefault() != null ? address_postal_codes.First().LongName : "";

        return address;
    }

    /// <summary>
    /// Uses only the first geocoding result and returns it as (latitude, longitude).
    /// </summary>
    public async Task<(double, double)> CoordinateForAddressAsync(string addressString) 
    {
        var response = await geocoder.GeocodeAsync(addressString);

        // An empty result is reported as (0, 0), so callers cannot tell it apart from a genuine
        // match at that point.
        if (response.Count() == 0) {
            return (0, 0);
        };
        
        return (response.First().Coordinates.Latitude, response.First().Coordinates.Longitude);
    }
}

public static class GeocoderServiceExtensions 
{
    /// <summary>
    /// The GeocoderService is built when this method runs and then registered as a singleton, so
    /// every resolution shares it.
    /// </summary>
    public static IServiceCollection AddGeocoder(
        this IServiceCollection services, IConfigurationSection geocoderConfigurationSection) {
		return services.AddSingleton(new GeocoderService(
            geocoderConfigurationSection
        ));
    }
}
