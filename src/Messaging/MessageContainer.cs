/*
 * Stores one module's messages as a serializable dictionary from key to MessageList. It exposes
 * them through IMessageContainer<T>, whose members see each list as IMessageList.
 */
using System;
using System.Collections.Generic;
using Quest.Schema.Common.Interfaces.Messaging;
using Quest.Schema.Common.Interfaces.OnionMechanism.StoredObjects;

namespace Quest.Schema.Common.Messaging
{
    /// <summary>
    /// Messages added by a module
    /// </summary>
    [Serializable]
    public class MessageContainer<T> : ObjectDictionaryContainer<Dictionary<T, MessageList>, T, MessageList>, IMessageContainer<T>
    {
        /// <summary>
        /// Forwards to the typed lookup and returns the same list as IMessageList, with the same
        /// found result.
        /// </summary>
        bool IDictionaryContainer<T, IMessageList>.TryGetValue(T key, out IMessageList value)
        {
            MessageList list;
            var found = TryGetValue(key, out list);
            value = list;
            return found;
        }

        /// <summary>
        /// Rewraps each stored pair so that interface callers get IMessageList values.
        /// </summary>
        IEnumerator<KeyValuePair<T, IMessageList>> IEnumerable<KeyValuePair<T, IMessageList>>.GetEnumerator()
        {
            foreach (var pair in this)
                yield return new KeyValuePair<T, IMessageList>(pair.Key, pair.Value);
        }
    }
}
