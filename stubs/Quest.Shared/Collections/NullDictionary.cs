// Stand-in for Quest.Shared (the maker's utility library): only the members this library calls.
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Quest.Shared.Collections
{
    /// <summary>
    /// The shared empty read-only dictionary.
    /// </summary>
    public static class NullDictionary<TKey, TValue>
    {
        public static readonly IDictionary<TKey, TValue> Instance = new ReadOnlyDictionary<TKey, TValue>(new Dictionary<TKey, TValue>());
    }
}
