namespace Newtonsoft.Json.Utilities
{
  /// <summary>
  /// A non-generic IList view over another collection; UnderlyingCollection returns the wrapped
  /// object.
  /// </summary>
  internal interface IWrappedCollection : System.Collections.IList
  {
    object UnderlyingCollection { get; }
  }

  /// <summary>
  /// Represents a dictionary that is wrapping another dictionary.
  /// </summary>
  internal interface IWrappedDictionary : System.Collections.IDictionary
  {
    /// <summary>
    /// Gets the underlying dictionary that is being wrapped.
    /// </summary>
    /// <value>The underlying dictionary.</value>
    object UnderlyingDictionary { get; }
  }

  /// <summary>
  /// The same pattern for lists; UnderlyingList returns the list behind the wrapper.
  /// </summary>
  internal interface IWrappedList : System.Collections.IList
  {
    object UnderlyingList { get; }
  }
}
