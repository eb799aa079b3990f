namespace Newtonsoft.Json.ObservableSupport
{
    /// <summary>
    /// Represents a method that handles the addition of a new item.
    /// </summary>
    public delegate void AddingNewEventHandler(object sender, AddingNewEventArgs e);
}
