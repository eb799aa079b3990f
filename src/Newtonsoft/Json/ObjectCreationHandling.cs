namespace Newtonsoft.Json
{
    /// <summary>
    /// Specifies whether existing objects are reused or replaced.
    /// </summary>
    public enum ObjectCreationHandling
    {
        /// <summary>
        /// Auto reuses existing objects where possible and creates new ones otherwise.
        /// </summary>
        Auto = 0,
        Reuse = 1,
        Replace = 2
    }
}
