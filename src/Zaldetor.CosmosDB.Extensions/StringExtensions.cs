using System.Text.RegularExpressions;

namespace Zaldetor.CosmosDB.Extensions;

public static class StringExtensions
{
    public static string UppercaseFirstChar(this string value) =>
        string.IsNullOrEmpty(value) ? value : char.ToUpper(value[0]) + value[1..];

    /// <summary>
    /// "Back to Claims" → "back_to_claims"; a button's id gets "_btn" after it.
    /// </summary>
    public static string ConvertToLowerSnakeCase(this string value, bool isButton = false)
    {
        var snake = Regex.Replace(value ?? string.Empty, "[^A-Za-z0-9]+", "_").Trim('_').ToLowerInvariant();
        return isButton ? snake + "_btn" : snake;
    }
}
