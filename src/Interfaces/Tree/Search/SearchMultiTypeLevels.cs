/*
 * Builds a path as an ordered list of multi-type levels, appended one at a time with
 * AddSearchLevel after construction. BeginTreeLevel records which tree level the first entry
 * stands for. The indexer, Count and the enumerator all read the same list in insertion order.
 */
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;

namespace Quest.Schema.Common.Interfaces.Tree.Search
{
    /// <summary>
    /// Path to an object with several possible types per level.
    /// </summary>
    public class SearchMultiTypeLevels<T> : SearchLevelsBase, IEnumerable<SearchMultiTypeLevel<T>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly List<SearchMultiTypeLevel<T>> m_levels;

        public SearchMultiTypeLevels(int count, byte beginTreeLevel)
            : base(beginTreeLevel)
        {
            // count only sets the initial capacity of the list; Count stays 0 until levels are
            // added.
            m_levels = new List<SearchMultiTypeLevel<T>>(count);
        }

        /// <summary>
        /// An index outside 0 to Count - 1 throws ArgumentOutOfRangeException from the list.
        /// </summary>
        public SearchMultiTypeLevel<T> this[int index]
        {
            [DebuggerStepThrough]
            get { return m_levels[index]; }
        }

        public override int Count
        {
            [DebuggerStepThrough]
            get { return m_levels.Count; }
        }

        public void AddSearchLevel(SearchMultiTypeLevel<T> level)
        {
            m_levels.Add(level);
        }

        public IEnumerator<SearchMultiTypeLevel<T>> GetEnumerator()
        {
            return m_levels.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public override string ToString()
        {
            // Uses each level's ToString, so levels with indexes "A" and "B" print as "A.B", and
            // an empty path prints an empty string.
            return string.Join(".", m_levels);
        }
    }
}
