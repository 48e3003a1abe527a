using System;
using System.Collections;
using System.Collections.Generic;

namespace Quest.Schema.Common.Interfaces.OnionMechanism.StoredObjects
{
    /// <summary>
    /// Values stored by key in a dictionary
    /// </summary>
    [Serializable]
    public abstract class ObjectDictionaryContainer<TKey, TValue> : IDictionaryContainer<TKey, TValue>
    {
        private readonly IDictionary<TKey, TValue> m_values;

        protected ObjectDictionaryContainer(IDictionary<TKey, TValue> values)
        {
            m_values = values;
        }

        public int Count
        {
            get { return m_values.Count; }
        }

        public bool TryGetValue(TKey key, out TValue value)
        {
            return m_values.TryGetValue(key, out value);
        }

        public void SetValue(TKey key, TValue value)
        {
            m_values[key] = value;
        }

        public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator()
        {
            return m_values.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>
    /// Values stored by key in a dictionary of type TDict (a SortedList keeps them in key order)
    /// </summary>
    [Serializable]
    public class ObjectDictionaryContainer<TDict, TKey, TValue> : ObjectDictionaryContainer<TKey, TValue>
        where TDict : IDictionary<TKey, TValue>, new()
    {
        public ObjectDictionaryContainer()
            : base(new TDict())
        { }
    }
}
