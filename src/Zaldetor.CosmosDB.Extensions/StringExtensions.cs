/*
 * String helpers: null-safe capitalizing and trimming, lower snake casing, and splitting a saved
 * phone string at its last space.
 */
using System.Text.RegularExpressions;

namespace Zaldetor.CosmosDB.Extensions;

public static class StringExtensions
{
    public static string UppercaseFirstChar(this string value) =>
        string.IsNullOrEmpty(value) ? value : char.ToUpper(value[0]) + value[1..];

    public static string TrimString(this string value) => value?.Trim();

    public static string ConvertToLowerSnakeCase(this string value, bool replaceSpaces)
    {
        if (string.IsNullOrEmpty(value))
            return value;
        // Inserts an underscore between a lowercase letter or digit and the next capital, then
        // lowercases. "ProjectArea Id" gives "project_area id", or "project_area_id" when
        // replaceSpaces is true.
        var snake = Regex.Replace(value.Trim(), "([a-z0-9])([A-Z])", "$1_$2").ToLowerInvariant();
        return replaceSpaces ? Regex.Replace(snake, @"\s+", "_") : snake;
    }

    /// <summary>"Canada +1 5551234" → "Canada +1": the country select's value a phone was saved with.</summary>
    public static string GetPhoneCountryCodeWithCountry(this string phone)
    {
        var i = phone?.Trim().LastIndexOf(' ') ?? -1;
        return i < 0 ? string.Empty : phone.Trim()[..i];
    }

    /// <summary>"Canada +1 5551234" → "5551234".</summary>
    public static string GetPhoneNumerWithoutCountryCode(this string phone)
    {
        if (string.IsNullOrWhiteSpace(phone))
            return string.Empty;
        var trimmed = phone.Trim();
        // With no space, LastIndexOf gives -1, so the whole trimmed string is returned.
        return trimmed[(trimmed.LastIndexOf(' ') + 1)..];
    }
}
