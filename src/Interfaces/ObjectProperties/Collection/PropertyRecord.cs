/*
 * Pairs a property with its stored value as the storage lists them, and shows both in the debugger
 * and in ToString as Info:Value.
 */
using System.Diagnostics;
using Quest.Schema.Common.Interfaces.ObjectProperties.PropertyValues;

namespace Quest.Schema.Common.Interfaces.ObjectProperties.Collection
{
    /// <summary>
    /// A stored property value with its property.
    /// </summary>
    [DebuggerDisplay("{Info}:{Value}")]
    public sealed class PropertyRecord
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly PropertyInfo m_info;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly IPropertyValue m_value;

        public PropertyRecord(PropertyInfo info, IPropertyValue value)
        {
            m_info = info;
            m_value = value;
        }

        public PropertyInfo Info
        {
            [DebuggerStepThrough]
            get { return m_info; }
        }

        public IPropertyValue Value
        {
            [DebuggerStepThrough]
            get { return m_value; }
        }

        public override string ToString()
        {
            // The property's name comes first, e.g. Width:10 for a property named Width, and a
            // null value leaves the text after the colon empty.
            return string.Format("{0}:{1}", m_info, m_value);
        }
    }
}
