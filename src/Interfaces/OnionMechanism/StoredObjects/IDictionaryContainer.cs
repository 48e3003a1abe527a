using System.Collections.Generic;

namespace Quest.Schema.Common.Interfaces.OnionMechanism.StoredObjects
{
    /// <summary>
    /// Read access to values stored by key
    /// </summary>
    public interface IDictionaryContainer<TKey, TValue> : IEnumerable<KeyValuePair<TKey, TValue>>
    {
        int Count { get; }

        bool TryGetValue(TKey key, out TValue value);
    }
}
