using System;

namespace Newtonsoft.Json.Serialization
{
  /// <summary>
  /// Exposes the class that carries metadata for a type.
  /// </summary>
  internal interface IMetadataTypeAttribute
  {
    /// <summary>
    /// Names the class whose member attributes apply to the annotated type.
    /// </summary>
    Type MetadataClassType { get; }
  }
}
