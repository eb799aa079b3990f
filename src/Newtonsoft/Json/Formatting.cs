namespace Newtonsoft.Json
{
    /// <summary>
    /// Specifies the layout of written JSON text.
    /// </summary>
    public enum Formatting
    {
        None = 0,
        /// <summary>
        /// None writes compact JSON; Indented adds line breaks and indentation.
        /// </summary>
        Indented = 1
    }
}
