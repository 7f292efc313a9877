namespace Zaldetor.CosmosDB.Extensions;

public static class LongExtensions
{
    /// <summary>
    /// A Unix timestamp in seconds as local time.
    /// </summary>
    public static DateTime ToLocalDateTime(this long timestamp) =>
        DateTimeOffset.FromUnixTimeSeconds(timestamp).LocalDateTime;
}
