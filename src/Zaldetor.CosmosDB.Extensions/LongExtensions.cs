/*
 * Converts stored Unix-second timestamps to a local DateTime, or to yyyy-MM-dd text, where 0
 * yields an empty string.
 */
namespace Zaldetor.CosmosDB.Extensions;

public static class LongExtensions
{
    public static DateTime ToLocalDateTime(this long unixTimestamp) =>
        DateTimeOffset.FromUnixTimeSeconds(unixTimestamp).LocalDateTime;

    public static string ToDateString(this long unixTimestamp) =>
        unixTimestamp == 0 ? string.Empty : unixTimestamp.ToLocalDateTime().ToString("yyyy-MM-dd");
}
