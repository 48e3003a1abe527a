// Stand-in for Quest.Shared (the maker's utility library): only the members this library calls.
using System;

namespace Quest.Shared.Memorizing
{
    /// <summary>
    /// Lazily creates a value once (thread-safe) with the given method; <see cref="Clear"/> forgets it,
    /// so that the next read creates it again.
    /// </summary>
    public sealed class ThreadSafeObjectHolder<T>
    {
        private readonly Func<T> m_method;
        private readonly object m_lock = new object();
        private T m_value;
        private bool m_created;

        public ThreadSafeObjectHolder(Func<T> method)
        {
            if (ReferenceEquals(method, null))
            {
                throw new ArgumentNullException("method");
            }
            m_method = method;
        }

        public T Value
        {
            get
            {
                lock (m_lock)
                {
                    if (!m_created)
                    {
                        m_value = m_method();
                        m_created = true;
                    }
                    return m_value;
                }
            }
        }

        /// <summary>
        /// Creates the value now if it is not created yet.
        /// </summary>
        public void Initialize()
        {
            var value = Value;
        }

        public void Clear()
        {
            lock (m_lock)
            {
                m_created = false;
                m_value = default(T);
            }
        }
    }
}
