/*
 * Keeps key/value pairs as an ordered list, so repeated keys are allowed and insertion order is
 * kept, unlike a dictionary. Keys and Values project the pairs lazily in that order.
 */
using System.Collections.Generic;

namespace Quest.Schema.Common.Tree.Viewer
{
    [System.Serializable]
    public sealed class PairList<T1, T2> : List<KeyValuePair<T1, T2>>
    {
        public PairList()
        {
        }

        public PairList(int capacity)
            : base(capacity)
        {
        }

        public PairList(IEnumerable<KeyValuePair<T1, T2>> collection)
            : base(collection)
        {
        }

        /// <summary>
        /// Wraps the two arguments in a pair and appends it, without checking whether the key is
        /// already present.
        /// </summary>
        public void Add(T1 key, T2 value)
        {
            Add(new KeyValuePair<T1, T2>(key, value));
        }

        public IEnumerable<T1> Keys
        {
            get
            {
                // Nothing runs until the caller enumerates. Because the list's own enumerator is
                // used, changing the list during the walk makes MoveNext throw
                // InvalidOperationException.
                using (Enumerator enumerator = GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        KeyValuePair<T1, T2> pair = enumerator.Current;
                        yield return pair.Key;
                    }
                }
            }
        }

        public IEnumerable<T2> Values
        {
            get
            {

                // Same deferred walk as Keys, so the values come out in the same order as the
                // keys.
                using (Enumerator enumerator = GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {

                        KeyValuePair<T1, T2> pair = enumerator.Current;
                        yield return pair.Value;
                    }
                }
            }
        }
    }
}
