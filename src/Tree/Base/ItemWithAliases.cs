/*
 * Tree item that can also be reached under extra alias indexes. The constructor creates one
 * ItemAlias per alias, each pointing back to this item. It also sets up a MultiIndex holding the
 * item's own index first, followed by each alias index in order. Removing the item removes its
 * aliases first and then the item itself.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Quest.Schema.Common.Interfaces.Tree;
using Quest.Schema.Common.Interfaces.Tree.Search.MultiIndexes;
using Quest.Schema.Common.Interfaces.Types;
using Quest.Shared.Memorizing;

namespace Quest.Schema.Common.Tree.Base
{
    public sealed class ItemWithAliases<TIndex, TType, TContent> : ItemWithChildren<TIndex, TType, TContent>
        where TIndex : IEquatable<TIndex>
        where TType : ITreeType
        where TContent : ItemContent<TIndex>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly List<Item<TIndex, TType, TContent>> m_aliases;
        private readonly ThreadSafeObjectHolder<MultiIndex<TIndex>> m_multiIndexHolder; 

        
		public ItemWithAliases(TIndex index, TType type, Item<TIndex,TType,TContent> parent,
			CollectionComparer<TIndex> comparer, TContent content,
			params TIndex[] aliases)
			: base(index, type, aliases.Length == 0 ? throw new ArgumentException("Can't be empty", "aliases") : parent, comparer, content)
		{
            m_aliases = new List<Item<TIndex, TType, TContent>>(aliases.Length);
            foreach (TIndex alias in aliases)
            {
                m_aliases.Add(new ItemAlias<TIndex, TType, TContent>(alias, this));
            }

            // The multi-index is produced by CreateMultiIndexArrayMethod through a thread-safe
            // holder.
            m_multiIndexHolder = new ThreadSafeObjectHolder<MultiIndex<TIndex>>(CreateMultiIndexArrayMethod);
		}

        public override IList<Item<TIndex, TType, TContent>> Aliases
        {
            [DebuggerStepThrough]
            get { return m_aliases.AsReadOnly(); }
        }

        internal override MultiIndex<TIndex> MultiIndex
        {
            get { return m_multiIndexHolder.Value; }
        }

        public override void Remove()
        {
            foreach (var alias in m_aliases)
            {
                alias.Remove();
            }
            base.Remove();
        }

        private MultiIndex<TIndex> CreateMultiIndexArrayMethod()
        {
            // Own index first, then aliases in order: index 5 with aliases 7 and 9 gives [5, 7,
            // 9].
            var multiIndexList = new List<TIndex>(m_aliases.Count + 1);
            multiIndexList.Add(Index);
            foreach (var alias in m_aliases)
            {
                multiIndexList.Add(alias.Index);
            }
            return new MultiIndex<TIndex>(multiIndexList.ToArray());
        }
    }
}
