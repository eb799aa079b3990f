using System;

namespace Newtonsoft.Json
{
    /// <summary>
    /// Specifies how members holding their default value are treated.
    /// </summary>
    [Flags]
    public enum DefaultValueHandling
    {
        Include = 0,
        Ignore = 1,
        Populate = 2,
        /// <summary>
        /// Flags enum: IgnoreAndPopulate is 3, combining Ignore 1 and Populate 2.
        /// </summary>
        IgnoreAndPopulate = Ignore | Populate
    }
}
