/*
 * Tree item built only from a set of search levels: its index comes from the last level, and each
 * search-level query is answered from those stored levels.
 */
using System;
using Quest.Schema.Common.Interfaces.Tree.Search;
using Quest.Schema.Common.Interfaces.Tree.Search.MultiIndexes;
using Quest.Schema.Common.Interfaces.Types;
using Quest.Shared.Memorizing;

namespace Quest.Schema.Common.Tree.Base {
    public sealed class FakeItem<TIndex, TType, TContent> : Item<TIndex, TType, TContent>
        where TIndex : System.IEquatable<TIndex>
        where TType : ITreeType
        where TContent : Interfaces.Tree.ItemContent<TIndex>
    {
        /// <summary>
        /// With no type given, default(TType) is used, which is null when TType is a reference
        /// type.
        /// </summary>
        public FakeItem(SearchLevels<TIndex> levels): this(levels, default(TType)) {}

        public FakeItem(SearchLevels<TIndex> levels, TType type): base(levels.LastLevel.Index, type, true)
        {
            m_levels = levels;
            // The strong-typed form is produced from m_levels by ToStrongTyped through the holder,
            // not directly in the constructor.
            m_strongTypeLevels = new ThreadSafeObjectHolder<SearchLevels<TIndex>>(() => m_levels.ToStrongTyped());
        }

        public override SearchLevels<TIndex> GetSearchLevels() {
            return m_levels;
        }
        public override SearchLevels<TIndex> GetStrongTypeSearchLevels() {
            return m_strongTypeLevels.Value;
        }
        public override SearchMultiTypeLevels<MultiIndex<TIndex>> GetMultiIndexSearchLevels() {
            // A new collection is built on each call with the same count and starting tree level;
            // each level's index is wrapped in a single-value MultiIndex and its type indexes are
            // kept.
            var ret = new SearchMultiTypeLevels<MultiIndex<TIndex>>(m_levels.Count, m_levels.BeginTreeLevel);
            foreach(SearchMultiTypeLevel<TIndex> lvl in m_levels)
            {
                ret.AddSearchLevel(new SearchMultiTypeLevel<MultiIndex<TIndex>>(new MultiIndex<TIndex>(lvl.Index), lvl.TypeIndexes));
            }
            return ret;
        }
        readonly private SearchLevels<TIndex> m_levels;
        readonly private ThreadSafeObjectHolder<SearchLevels<TIndex>> m_strongTypeLevels;
    }
}
