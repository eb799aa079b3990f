namespace Newtonsoft.Json.ObservableSupport
{
    /// <summary>
    /// Represents a method that handles a property value that is about to change.
    /// </summary>
    public delegate void PropertyChangingEventHandler(object sender, PropertyChangingEventArgs e);
}
