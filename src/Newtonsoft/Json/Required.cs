namespace Newtonsoft.Json
{
    /// <summary>
    /// Specifies whether a value must be present.
    /// </summary>
    public enum Required
    {
        Default = 0,
        AllowNull = 1,
        /// <summary>
        /// Always rejects missing and null values; AllowNull requires presence but accepts null.
        /// </summary>
        Always = 2
    }
}
