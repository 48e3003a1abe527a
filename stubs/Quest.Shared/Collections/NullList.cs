// Stand-in for Quest.Shared (the maker's utility library): only the members this library calls.
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Quest.Shared.Collections
{
    /// <summary>
    /// The shared empty read-only list.
    /// </summary>
    public static class NullList<T>
    {
        public static readonly IList<T> Instance = new ReadOnlyCollection<T>(new T[0]);
    }
}
