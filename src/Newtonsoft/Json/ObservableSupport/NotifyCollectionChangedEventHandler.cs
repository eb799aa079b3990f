namespace Newtonsoft.Json.ObservableSupport
{
    /// <summary>
    /// Represents a method that handles a change of a collection.
    /// </summary>
    public delegate void NotifyCollectionChangedEventHandler(object sender, NotifyCollectionChangedEventArgs e);
}
