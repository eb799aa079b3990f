using System;

namespace Newtonsoft.Json
{
    /// <summary>
    /// Specifies when type names are written.
    /// </summary>
    [Flags]
    public enum TypeNameHandling
    {
        None = 0,
        Objects = 1,
        Arrays = 2,
        Auto = 4,
        /// <summary>
        /// All is 3, Objects plus Arrays, and leaves out Auto, value 4.
        /// </summary>
        All = Objects | Arrays
    }
}
