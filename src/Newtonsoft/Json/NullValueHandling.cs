namespace Newtonsoft.Json
{
    /// <summary>
    /// Specifies how null values are treated.
    /// </summary>
    public enum NullValueHandling
    {
        Include = 0,
        /// <summary>
        /// Ignore leaves null members out when writing and skips them when reading.
        /// </summary>
        Ignore = 1
    }
}
