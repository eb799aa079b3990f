namespace Newtonsoft.Json
{
    /// <summary>
    /// Specifies what happens when an object refers back to itself.
    /// </summary>
    public enum ReferenceLoopHandling
    {
        /// <summary>
        /// Error is the zero default, so a self-reference throws unless another mode is chosen.
        /// </summary>
        Error = 0,
        Ignore = 1,
        Serialize = 2
    }
}
