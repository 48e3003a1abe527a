using Quest.Schema.Common.Interfaces.OnionMechanism.StoredObjects;

namespace Quest.Schema.Common.Interfaces.Messaging
{
    /// <summary>
    /// Messages by key (an action, an object path)
    /// </summary>
    public interface IMessageContainer<TKey> : IDictionaryContainer<TKey, IMessageList>
    {
    }
}
