using System;
using System.Collections.Generic;
using Quest.Schema.Common.Interfaces.ObjectProperties;
using Quest.Schema.Common.Interfaces.ObjectProperties.PropertyValues;

namespace Quest.Schema.Common.Interfaces.Actions
{
    /// <summary>
    /// The property values of an action.
    /// </summary>
    public sealed class ActionPropertyCollection
    {
        private readonly Dictionary<PropertyInfo, IPropertyValue> m_values = new Dictionary<PropertyInfo, IPropertyValue>();

        public int Count { get { return m_values.Count; } }

        public void SetProperty(PropertyInfo info, IPropertyValue value)
        {
            if (ReferenceEquals(info, null))
            {
                throw new ArgumentNullException("info");
            }
            m_values[info] = value;
        }

        public IPropertyValue GetProperty(PropertyInfo info)
        {
            IPropertyValue value;
            m_values.TryGetValue(info, out value);
            return value;
        }

        public bool TryGetNotNullProperty(PropertyInfo info, out IPropertyValue value)
        {
            return m_values.TryGetValue(info, out value) && !ReferenceEquals(value, null);
        }

        public bool RemoveProperty(PropertyInfo info)
        {
            return m_values.Remove(info);
        }
    }
}
