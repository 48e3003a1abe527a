/*
 * Presents one layer's messages stacked on the messages of the layers below as one read-only
 * container, without copying anything until a key is read. A key found in only one side passes
 * through with its own list. For a key found in both, a new list is built with the messages from
 * below first and the current layer's after them. Count, TryGetValue and enumeration all follow
 * this rule, so they agree on which keys exist.
 */
using System.Collections;
using System.Collections.Generic;
using Quest.Schema.Common.Interfaces.Messaging;

namespace Quest.Schema.Common.Messaging
{
    /// <summary>
    /// Messages of a layer over the ones of the layers below: for a key the messages below come first
    /// </summary>
    public sealed class MergedMessageContainer<T> : IMessageContainer<T>
    {
        private readonly MessageContainer<T> m_current;
        private readonly IMessageContainer<T> m_previous;

        public MergedMessageContainer(MessageContainer<T> current, IMessageContainer<T> previous)
        {
            m_current = current;
            m_previous = previous;
        }

        public int Count
        {
            get
            {
                // Every key below counts once, and a current key adds one only when the layers
                // below lack it: with 3 keys below and 2 current, one of them shared, the result
                // is 4.
                var result = m_previous.Count;
                foreach (var pair in (IMessageContainer<T>)m_current)
                {
                    IMessageList previous;
                    if (!m_previous.TryGetValue(pair.Key, out previous))
                        result++;
                }
                return result;
            }
        }

        public bool TryGetValue(T key, out IMessageList value)
        {
            IMessageList previous;
            MessageList current;
            var hasPrevious = m_previous.TryGetValue(key, out previous);
            if (!m_current.TryGetValue(key, out current))
            {
                value = previous;
                return hasPrevious;
            }
            // A key in both layers gets a fresh merged list, so neither layer's stored list is
            // altered.
            value = hasPrevious ? Merge(previous, current) : current;
            return true;
        }

        public IEnumerator<KeyValuePair<T, IMessageList>> GetEnumerator()
        {
            foreach (var pair in m_previous)
            {
                MessageList current;
                if (m_current.TryGetValue(pair.Key, out current))
                    yield return new KeyValuePair<T, IMessageList>(pair.Key, Merge(pair.Value, current));
                else
                    yield return pair;
            }
            // Current keys that the layers below also hold were already yielded merged above, so
            // they are skipped here and each key appears once.
            foreach (var pair in (IMessageContainer<T>)m_current)
            {
                IMessageList previous;
                if (!m_previous.TryGetValue(pair.Key, out previous))
                    yield return pair;
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        private static IMessageList Merge(IMessageList previous, MessageList current)
        {
            var result = new MessageList();
            result.AddRange(previous);
            result.AddRange(current);
            return result;
        }
    }
}
