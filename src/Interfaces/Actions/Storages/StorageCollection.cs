/*
 * Holds one ManageStorage for each accepted storage kind, where accepted means its index is a key
 * of the dictionary given at construction.
 */
using System;
using System.Collections.Generic;

namespace Quest.Schema.Common.Interfaces.Actions.Storages
{
    /// <summary>
    /// Storages of an action manager, one for each kind of a dictionary of storage kinds
    /// </summary>
    public class StorageCollection
    {
        private readonly IDictionary<int, StorageInfo> m_infos;
        private readonly Dictionary<StorageInfo, ManageStorage> m_storages = new Dictionary<StorageInfo, ManageStorage>();

        public StorageCollection(IDictionary<int, StorageInfo> infos)
        {
            m_infos = infos;
        }

        public void Add(StorageInfo info, ManageStorage storage)
        {
            if (!m_infos.ContainsKey(info.Index))
                throw new ArgumentException(string.Format("Storage '{0}' isn't a storage of this collection", info), "info");
            // Keys compare by reference, so adding the same info twice throws.
            m_storages.Add(info, storage);
        }

        public ManageStorage<TKey, TValue, TIValue, TRaw, TEditable> GetStorage<TKey, TEditable, TValue, TIValue, TRaw>(StorageInfo info)
        {
            // Type arguments run TKey, TEditable, TValue, TIValue, TRaw, unlike the storage class;
            // a mismatch throws InvalidCastException, and a missing info throws
            // KeyNotFoundException.
            return (ManageStorage<TKey, TValue, TIValue, TRaw, TEditable>)m_storages[info];
        }
    }
}
