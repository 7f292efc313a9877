/*
 * Builds a country list once from the phone library's supported regions, joined with .NET English
 * region names and sorted by name.
 */
using System.Globalization;
using PhoneNumbers;

namespace Zaldetor.Web.UI.Shared.Model;

/// <summary>Every country with a dialling code, by English name: "Canada", "+1", "CA".</summary>
public static class Countries
{
    /// <summary>
    /// Static readonly, so the list is built once when the class is first used and shared
    /// afterwards.
    /// </summary>
    public static readonly IReadOnlyList<CountryModel> CountryList = PhoneNumberUtil.GetInstance().GetSupportedRegions()
        .Select(code =>
        {
            try
            {
                return new CountryModel
                {
                    Country = new RegionInfo(code).EnglishName,
                    PhoneCode = "+" + PhoneNumberUtil.GetInstance().GetCountryCodeForRegion(code),
                    Code = code
                };
            }
            catch (ArgumentException)
            {
                // RegionInfo throws ArgumentException for codes .NET does not recognise. Those
                // regions yield null here and are filtered out before sorting.
                return null;
            }
        })
        .Where(c => c != null)
        .OrderBy(c => c.Country)
        .ToList();
}
