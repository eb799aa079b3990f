using System;

namespace Newtonsoft.Json
{
    /// <summary>
    /// Specifies which kinds of values keep their references.
    /// </summary>
    [Flags]
    public enum PreserveReferencesHandling
    {
        None = 0,
        Objects = 1,
        Arrays = 2,
        /// <summary>
        /// Flags enum: All is 3, the union of Objects 1 and Arrays 2.
        /// </summary>
        All = Objects | Arrays
    }
}
