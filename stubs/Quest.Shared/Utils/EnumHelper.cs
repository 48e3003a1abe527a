// Stand-in for Quest.Shared (the maker's utility library): only the members this library calls.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Quest.Shared.Utils
{
    /// <summary>
    /// Values of an enumeration.
    /// </summary>
    public static class EnumHelper
    {
        /// <summary>
        /// The distinct values of <typeparamref name="T"/> except the excluded ones.
        /// </summary>
        public static IEnumerable<T> GetValues<T>(params T[] excluded) where T : struct, Enum
        {
            return Enum.GetValues(typeof(T)).Cast<T>().Distinct().Except(excluded);
        }

        /// <summary>
        /// The number of distinct values of <typeparamref name="T"/> except the excluded ones.
        /// </summary>
        public static int GetCount<T>(params T[] excluded) where T : struct, Enum
        {
            return GetValues(excluded).Count();
        }
    }
}
