/*
 * Keeps at most one value per property in a dictionary keyed by PropertyInfo. Setting a value
 * replaces any earlier one, reading an absent property gives null instead of throwing, and
 * removing reports whether a value was there. GetAllProperties copies the pairs into a new list of
 * records, so later changes to the storage do not alter a list already returned.
 */
using System.Collections.Generic;
using System.Diagnostics;
using Quest.Schema.Common.Interfaces.ObjectProperties.Collection;
using Quest.Schema.Common.Interfaces.ObjectProperties.PropertyValues;

namespace Quest.Schema.Common.Interfaces.ObjectProperties.Storage
{
    /// <summary>
    /// Property storage in a dictionary by property.
    /// </summary>
    [DebuggerDisplay("Count: {Count}")]
    public sealed class PropertyStorage : IPropertyStorage
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly Dictionary<PropertyInfo, IPropertyValue> m_values = new Dictionary<PropertyInfo, IPropertyValue>();

        public int Count
        {
            [DebuggerStepThrough]
            get { return m_values.Count; }
        }

        public bool RemoveProperty(PropertyInfo info)
        {
            return m_values.Remove(info);
        }

        public void SetPropertyValue(PropertyInfo info, IPropertyValue value)
        {
            m_values[info] = value;
        }

        public IPropertyValue GetPropertyValue(PropertyInfo info)
        {
            IPropertyValue value;
            // TryGetValue keeps a missing key from throwing, and callers read the null as nothing
            // stored.
            return m_values.TryGetValue(info, out value) ? value : null;
        }

        public IList<PropertyRecord> GetAllProperties()
        {
            var res = new List<PropertyRecord>(m_values.Count);
            foreach (var pair in m_values)
            {
                res.Add(new PropertyRecord(pair.Key, pair.Value));
            }
            return res;
        }
    }
}
