/*
 * Keeps a holder's values in a TStorage that is either given or created. The copy constructor
 * builds a fresh storage and hands it each record of the original, so the two collections never
 * share one storage.
 */
using System.Collections.Generic;
using System.Diagnostics;
using Quest.Schema.Common.Interfaces.ObjectProperties.PropertyValues;
using Quest.Schema.Common.Interfaces.ObjectProperties.Storage;

namespace Quest.Schema.Common.Interfaces.ObjectProperties.Collection
{
    /// <summary>
    /// Keeps the stored property values of a holder in a <typeparamref name="TStorage"/>.
    /// </summary>
    public abstract class PropertyCollectionBase<TStorage>
        where TStorage : class, IPropertyStorage, new()
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly TStorage m_storage;

        /// <summary>
        /// A null storage is replaced by a new empty one, which the new() constraint allows, so
        /// Storage is never null.
        /// </summary>
        protected PropertyCollectionBase(TStorage storage)
        {
            m_storage = storage ?? new TStorage();
        }

        protected PropertyCollectionBase(PropertyCollectionBase<TStorage> original)
        {
            m_storage = new TStorage();
            // Records are copied in the order GetAllProperties gives them, and a null original
            // throws here.
            foreach (var record in original.GetAllProperties())
            {
                m_storage.SetPropertyValue(record.Info, record.Value);
            }
        }

        protected TStorage Storage
        {
            [DebuggerStepThrough]
            get { return m_storage; }
        }

        public IList<PropertyRecord> GetAllProperties()
        {
            return m_storage.GetAllProperties();
        }

        /// <summary>
        /// Asks the storage alone, and no declaration is consulted.
        /// </summary>
        public IPropertyValue GetNoCheckProperty(PropertyInfo property)
        {
            return m_storage.GetPropertyValue(property);
        }
    }
}
