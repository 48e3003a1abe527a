// Stand-in for Quest.Shared (the maker's utility library): only the members this library calls.
using System;
using System.Collections.Generic;

namespace Quest.Shared.Memorizing
{
    /// <summary>
    /// Thread-safe memoisation: the value for a key is created once with the given method and kept.
    /// </summary>
    public sealed class ObjectCache<TKey, TValue>
    {
        private readonly Func<TKey, TValue> m_method;
        private readonly Dictionary<TKey, TValue> m_values = new Dictionary<TKey, TValue>();

        public ObjectCache(Func<TKey, TValue> method)
        {
            if (ReferenceEquals(method, null))
            {
                throw new ArgumentNullException("method");
            }
            m_method = method;
        }

        public TValue GetValue(TKey key)
        {
            lock (m_values)
            {
                TValue value;
                if (!m_values.TryGetValue(key, out value))
                {
                    value = m_method(key);
                    m_values.Add(key, value);
                }
                return value;
            }
        }

        /// <summary>
        /// The values created so far.
        /// </summary>
        public ICollection<TValue> Values
        {
            get
            {
                lock (m_values)
                {
                    return new List<TValue>(m_values.Values);
                }
            }
        }
    }
}
