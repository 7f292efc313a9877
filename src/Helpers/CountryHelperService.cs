/*
 * Looks up a country by name with the Nager.Country provider and returns its two-letter code as
 * text.
 */
using Nager.Country;

namespace Zaldetor.Web.UI.Commons.Client.Helpers
{
    public static class CountryHelperService
    {
        //Return the 2 character ISO country code
        public static string GetISO2CodeCountry(string countryName)
        {
            if (string.IsNullOrEmpty(countryName))
            {
                return string.Empty;
            }

            ICountryProvider provider = new CountryProvider();
            ICountryInfo country = null;

            // A null or empty name, a lookup that throws, or one that finds nothing all give an
            // empty string, so callers never receive null.
            try
            {
                country = provider.GetCountryByName(countryName);
            }
            catch
            {
                return string.Empty;
            }

            if (country == null || string.IsNullOrEmpty(country.Alpha2Code.ToString()))
            {
                return string.Empty;
            }

            return country.Alpha2Code.ToString();
        }
    }
}
