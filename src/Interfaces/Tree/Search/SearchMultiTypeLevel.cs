/*
 * Holds one step of a path: an index and the list of type indexes the object there may have.
 * SearchLevel derives from it with a one-element list. Both values are set once in the constructor
 * and only read afterwards.
 */
using System.Collections.Generic;
using System.Diagnostics;

namespace Quest.Schema.Common.Interfaces.Tree.Search
{
    /// <summary>
    /// One step of a path: an index and the types the object may have.
    /// </summary>
    public class SearchMultiTypeLevel<T>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly T m_index;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly IList<int> m_typeIndexes;

        public SearchMultiTypeLevel(T index, IList<int> typeIndexes)
        {
            m_index = index;
            // The list is stored as given, not copied, so later changes the caller makes to it
            // show through TypeIndexes.
            m_typeIndexes = typeIndexes;
        }

        public T Index
        {
            [DebuggerStepThrough]
            get { return m_index; }
        }

        public IList<int> TypeIndexes
        {
            [DebuggerStepThrough]
            get { return m_typeIndexes; }
        }

        /// <summary>
        /// Only the index is printed. SearchMultiTypeLevels.ToString joins these strings with dots,
        /// so indexes 5 and 7 give "5.7".
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0}", m_index);
        }
    }
}
