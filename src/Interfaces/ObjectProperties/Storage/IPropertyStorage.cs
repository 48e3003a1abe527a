using System.Collections.Generic;
using Quest.Schema.Common.Interfaces.ObjectProperties.Collection;
using Quest.Schema.Common.Interfaces.ObjectProperties.PropertyValues;

namespace Quest.Schema.Common.Interfaces.ObjectProperties.Storage
{
    /// <summary>
    /// Where a property collection keeps the values it stores (values equal to the default are not stored).
    /// </summary>
    public interface IPropertyStorage
    {
        int Count { get; }
        bool RemoveProperty(PropertyInfo info);
        void SetPropertyValue(PropertyInfo info, IPropertyValue value);
        /// <summary>
        /// The stored value, or null if none is stored.
        /// </summary>
        IPropertyValue GetPropertyValue(PropertyInfo info);
        IList<PropertyRecord> GetAllProperties();
    }
}
