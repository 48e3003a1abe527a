using System.Diagnostics;

namespace Quest.Schema.Common.Interfaces.Tree.Search
{
    /// <summary>
    /// Path to an object of the tree: levels beginning with the given tree level.
    /// </summary>
    public abstract class SearchLevelsBase
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly byte m_beginTreeLevel;

        protected SearchLevelsBase(byte beginTreeLevel)
        {
            m_beginTreeLevel = beginTreeLevel;
        }

        /// <summary>
        /// Tree level of the first search level.
        /// </summary>
        public byte BeginTreeLevel
        {
            [DebuggerStepThrough]
            get { return m_beginTreeLevel; }
        }

        /// <summary>
        /// Number of search levels.
        /// </summary>
        public abstract int Count { get; }
    }
}
