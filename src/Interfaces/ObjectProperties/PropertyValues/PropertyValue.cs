/*
 * Wraps one value of type T as an immutable property value that is never a context default.
 * Equality and hashing both go through EqualityComparer<T>.Default on the wrapped value, so two
 * instances holding equal values match as dictionary keys. An instance of another class, or of
 * another T, never matches.
 */
using System.Collections.Generic;
using System.Diagnostics;

namespace Quest.Schema.Common.Interfaces.ObjectProperties.PropertyValues
{
    /// <summary>
    /// A plain property value (made by <see cref="PropertyInfo{T}.GeneratePropertyValue(T)"/>), equal to another one holding an equal value.
    /// </summary>
    [DebuggerDisplay("{m_value}")]
    public sealed class PropertyValue<T> : IPropertyValue<T>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly T m_value;

        public PropertyValue(T value)
        {
            m_value = value;
        }

        public T Value
        {
            [DebuggerStepThrough]
            get { return m_value; }
        }

        object Quest.Shared.Decorators.Values.IValue.Value
        {
            [DebuggerStepThrough]
            get { return m_value; }
        }

        public bool IsContextDefault
        {
            [DebuggerStepThrough]
            get { return false; }
        }

        public override bool Equals(object obj)
        {
            // The as cast yields null for a null argument, for any other type and for a
            // PropertyValue of a different T, and each of those cases returns false.
            var other = obj as PropertyValue<T>;
            return !ReferenceEquals(other, null) && EqualityComparer<T>.Default.Equals(m_value, other.m_value);
        }

        public override int GetHashCode()
        {
            return EqualityComparer<T>.Default.GetHashCode(m_value);
        }

        public override string ToString()
        {
            // A null value prints as an empty string instead of throwing.
            return ReferenceEquals(m_value, null) ? string.Empty : m_value.ToString();
        }
    }
}
