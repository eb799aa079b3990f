namespace Newtonsoft.Json
{
    /// <summary>
    /// Specifies whether members are serialized unless excluded or only when included.
    /// </summary>
    public enum MemberSerialization
    {
        OptOut = 0,
        /// <summary>
        /// OptIn serializes only marked members; OptOut serializes all unless excluded.
        /// </summary>
        OptIn = 1
    }
}
