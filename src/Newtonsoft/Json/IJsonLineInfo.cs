namespace Newtonsoft.Json
{
    /// <summary>
    /// Exposes line and position details of a JSON source.
    /// </summary>
    public interface IJsonLineInfo
    {
        /// <summary>
        /// LineNumber and LinePosition are meaningful only when this returns true.
        /// </summary>
        bool HasLineInfo();
        int LineNumber { get; }
        int LinePosition { get; }
    }
}
