/*
 * Describes a property by index, name and value type, and is the key for declarations and values.
 * The generic subclass fixes the value type and builds values, turning an untyped object into a
 * typed PropertyValue by casting it first.
 */
using System;
using System.Diagnostics;
using Quest.Schema.Common.Interfaces.ObjectProperties.PropertyValues;

namespace Quest.Schema.Common.Interfaces.ObjectProperties
{
    /// <summary>
    /// Describes a property: its index, name and value type. Declarations and values are keyed by it.
    /// </summary>
    public abstract class PropertyInfo
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly short m_index;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly string m_name;

        protected PropertyInfo(short index, string name)
        {
            m_index = index;
            m_name = name;
        }

        public short Index
        {
            [DebuggerStepThrough]
            get { return m_index; }
        }

        public string Name
        {
            [DebuggerStepThrough]
            get { return m_name; }
        }

        public abstract Type ValueType { get; }

        /// <summary>
        /// ExtensionPropertyInfo overrides this to return true.
        /// </summary>
        public virtual bool IsExtension
        {
            [DebuggerStepThrough]
            get { return false; }
        }

        public abstract IPropertyValue GeneratePropertyValue(object value);

        /// <summary>
        /// The name alone is the text, which is what PropertyRecord shows before the colon.
        /// </summary>
        public override string ToString()
        {
            return m_name;
        }
    }

    /// <summary>
    /// Describes a property with values of <typeparamref name="T"/>.
    /// </summary>
    public class PropertyInfo<T> : PropertyInfo
    {
        public PropertyInfo(short index, string name)
            : base(index, name)
        {
        }

        public override Type ValueType
        {
            [DebuggerStepThrough]
            get { return typeof(T); }
        }

        /// <summary>
        /// The cast to T comes first, so a value of another type throws InvalidCastException, and
        /// null throws NullReferenceException when T is a non-nullable value type.
        /// </summary>
        public override IPropertyValue GeneratePropertyValue(object value)
        {
            return GeneratePropertyValue((T)value);
        }

        /// <summary>
        /// Each call creates a new PropertyValue&lt;T&gt;.
        /// </summary>
        public IPropertyValue<T> GeneratePropertyValue(T value)
        {
            return new PropertyValue<T>(value);
        }
    }
}
