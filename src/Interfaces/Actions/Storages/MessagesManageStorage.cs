/*
 * Messages storage: editing a key gives an EditableMessageList that holds the lower layers'
 * messages and a delegate that supplies the module's own list for that key.
 */
using Quest.Schema.Common.Interfaces.Messaging;
using Quest.Schema.Common.Interfaces.OnionMechanism.StoredObjects;

namespace Quest.Schema.Common.Interfaces.Actions.Storages
{
    /// <summary>
    /// Storage of messages: a module adds messages to a key, the ones of the layers below stay
    /// </summary>
    public class MessagesManageStorage<TKey> : ManageStorage<TKey, MessageList, IMessageList, MessageList, EditableMessageList<TKey>>
    {
        public MessagesManageStorage(ObjectDictionaryContainer<TKey, MessageList> newValues, IMessageContainer<TKey> previousValues)
            : base(newValues, previousValues)
        { }

        protected override EditableMessageList<TKey> CreateEditable(TKey key, IMessageList previous)
        {
            return new EditableMessageList<TKey>(key, previous, () => GetNewList(key));
        }

        /// <summary>
        /// Throws when the module may not edit; otherwise returns the key's stored list, creating
        /// and storing an empty one on first use, so later calls share it.
        /// </summary>
        private MessageList GetNewList(TKey key)
        {
            CheckCanEdit();
            MessageList list;
            if (!NewValues.TryGetValue(key, out list))
            {
                list = new MessageList();
                NewValues.SetValue(key, list);
            }
            return list;
        }
    }
}
