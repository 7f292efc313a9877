// Stand-in for the Nager.Country package: finds a country by its name. The names and codes come
// from .NET's own region data (System.Globalization.RegionInfo). Only the members the library calls.
using System.Globalization;

namespace Nager.Country
{
    public interface ICountryInfo
    {
        /// <summary>The two-letter ISO 3166 code, e.g. "DE".</summary>
        string Alpha2Code { get; }
    }

    public interface ICountryProvider
    {
        /// <summary>The country with this English or native name (case and accents ignored), or null.</summary>
        ICountryInfo GetCountryByName(string countryName);
    }

    public class CountryProvider : ICountryProvider
    {
        private class CountryInfo : ICountryInfo
        {
            public string Alpha2Code { get; init; }
        }

        // One RegionInfo per country that a .NET culture knows, keyed by its two-letter code.
        private static readonly Lazy<List<RegionInfo>> Regions = new(() =>
            CultureInfo.GetCultures(CultureTypes.SpecificCultures)
                .Select(c => new RegionInfo(c.Name))
                .Where(r => r.TwoLetterISORegionName.Length == 2 && r.TwoLetterISORegionName.All(char.IsAsciiLetterUpper))
                .DistinctBy(r => r.TwoLetterISORegionName)
                .ToList());

        public ICountryInfo GetCountryByName(string countryName)
        {
            var name = countryName?.Trim();
            if (string.IsNullOrEmpty(name))
            {
                return null;
            }

            var region = Regions.Value.FirstOrDefault(r => SameName(r.EnglishName, name) || SameName(r.NativeName, name));
            return region is null ? null : new CountryInfo { Alpha2Code = region.TwoLetterISORegionName };
        }

        private static bool SameName(string a, string b) =>
            string.Compare(a, b, CultureInfo.InvariantCulture, CompareOptions.IgnoreCase | CompareOptions.IgnoreNonSpace) == 0;
    }
}
