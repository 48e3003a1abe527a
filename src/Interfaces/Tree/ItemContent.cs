namespace Quest.Schema.Common.Interfaces.Tree
{
    /// <summary>
    /// Payload of a tree item.
    /// </summary>
    /// <typeparam name="TIndex">The type of the item index.</typeparam>
    public abstract class ItemContent<TIndex>
    {
        /// <summary>
        /// Sets the position of the item in a collection that keeps the add order.
        /// </summary>
        public abstract void SetOrderIndex(int index);
    }
}
