namespace Newtonsoft.Json.Converters
{
    /// <summary>
    /// Specifies how date and time values are converted.
    /// </summary>
    public enum JsonDateTimeSerializationMode
    {
        Local = 0,
        Utc = 1,
        Unspecified = 2,
        /// <summary>
        /// RoundtripKind keeps each value's own DateTimeKind instead of converting it.
        /// </summary>
        RoundtripKind = 3
    }
}
