/*
 * Holds one value that is shared by every index. Subclasses decide through Contains which indexes
 * are accepted, and GetObject and TryGetObject return that same value for any accepted index.
 */
using System;
using Quest.Schema.Common.Interfaces.Base;

namespace Quest.Schema.Common.Base.Static
{
    public abstract class ValueStaticSet<TIndex, T> : ISet<TIndex, T>
    {
        private T m_value = default(T);

        internal void SetValue(T value)
        {
            // Null is rejected, so after a successful SetValue the stored value is non-null;
            // before any call it stays default(T).
            if (ReferenceEquals(value, null))
            {
                throw new ArgumentNullException("value");
            }

            m_value = value;
        }

        public T GetDefaultObject()
        {
            return m_value;
        }

        public T GetObject(TIndex index)
        {
            if (!Contains(index))
            {
                throw new ArgumentException("Unknown index", "index");
            }
            return m_value;
        }

        public bool TryGetObject(TIndex index, out T value)
        {
            if (!Contains(index))
            {
                value = default(T);
                return false;
            }

            value = m_value;
            return true;
        }

        public abstract bool Contains(TIndex index);
    }
}
