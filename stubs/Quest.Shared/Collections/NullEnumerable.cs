// Stand-in for Quest.Shared (the maker's utility library): only the members this library calls.
using System;
using System.Collections.Generic;

namespace Quest.Shared.Collections
{
    /// <summary>
    /// Shared empty sequence.
    /// </summary>
    public static class NullEnumerable<T>
    {
        public static readonly IEnumerable<T> Instance = Array.Empty<T>();
    }

    /// <summary>
    /// Shared enumerator of an empty sequence.
    /// </summary>
    public static class NullEnumerator<T>
    {
        public static readonly IEnumerator<T> Instance = ((IEnumerable<T>)Array.Empty<T>()).GetEnumerator();
    }
}
