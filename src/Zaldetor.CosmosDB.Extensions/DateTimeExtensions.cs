namespace Zaldetor.CosmosDB.Extensions;

/// <summary>
/// Dates are stored as Unix timestamps in seconds (UTC); 0 means not set.
/// </summary>
public static class DateTimeExtensions
{
    public static long ToUnixTimestamp(this DateTime dateTime) =>
        dateTime == default ? 0 : new DateTimeOffset(dateTime.Kind == DateTimeKind.Unspecified ? DateTime.SpecifyKind(dateTime, DateTimeKind.Local) : dateTime).ToUnixTimeSeconds();

    public static bool DateLessThanCurrDate(this DateTime? date) =>
        date.HasValue && date.Value.Date < DateTime.Today;
}
