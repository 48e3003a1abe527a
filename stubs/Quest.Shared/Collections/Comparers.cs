// Stand-in for Quest.Shared (the maker's utility library): only the members this library calls.
using System.Collections.Generic;

namespace Quest.Shared.Collections
{
    public static class Comparers
    {
        /// <summary>
        /// Comparer giving the reverse order of <paramref name="comparer"/>.
        /// </summary>
        public static IComparer<T> GetBackwardComparer<T>(IComparer<T> comparer)
        {
            return Comparer<T>.Create((x, y) => comparer.Compare(y, x));
        }
    }
}
