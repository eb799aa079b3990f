namespace Newtonsoft.Json.ObservableSupport
{
    /// <summary>
    /// Specifies the event type in a collection changed notification.
    /// </summary>
    public enum NotifyCollectionChangedAction
    {
        /// <summary>
        /// An item was added to the collection.
        /// </summary>
        Add = 0,
        /// <summary>
        /// An item was removed from the collection.
        /// </summary>
        Remove = 1,
        /// <summary>
        /// An item in the collection was replaced.
        /// </summary>
        Replace = 2,
        /// <summary>
        /// An item was moved within the collection.
        /// </summary>
        Move = 3,
        /// <summary>
        /// The collection was cleared.
        /// </summary>
        Reset = 4
    }
}
