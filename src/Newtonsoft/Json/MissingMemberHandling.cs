namespace Newtonsoft.Json
{
    /// <summary>
    /// Specifies what happens when JSON holds a member the target type lacks.
    /// </summary>
    public enum MissingMemberHandling
    {
        Ignore = 0,
        /// <summary>
        /// Error makes deserialization throw on unknown JSON members instead of skipping.
        /// </summary>
        Error = 1
    }
}
