/*
 * Base of indexed item collections that can be filtered by bit masks of the item type index.
 * GetItems overloads fan out over several masks and defer to a per-mask GetItems that subclasses
 * implement, while Add, Remove, CheckIndexExists and ChangeTypeExtension are internal so only code
 * in this assembly changes contents. Two static TryGetItemMethod overloads share one delegate
 * shape, one for a single index and one that tries each index of a MultiIndex in turn.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using Quest.Schema.Common.Interfaces.Tree;
using Quest.Schema.Common.Interfaces.Tree.Search.MultiIndexes;
using Quest.Schema.Common.Interfaces.Types;
using Quest.Shared.Diagnostics;

namespace Quest.Schema.Common.Tree.Base.Collections
{
    [DebuggerTypeProxy(typeof(Collection<,,>.DebugView))]
    [DebuggerDisplay("Count: {Count}")]
    public abstract class Collection<TIndex, TType, TContent> : IEnumerable<Item<TIndex, TType, TContent>>
        where TIndex : IEquatable<TIndex>
        where TType : ITreeType
        where TContent : ItemContent<TIndex>
    {

        /// <summary>
        /// Defaults to false; a subclass that keeps an integer order index overrides it to true.
        /// </summary>
        public virtual bool HasIntIndex
        {
            [DebuggerStepThrough]
            get
            {
                return false;
            }
        }

        public virtual bool HasNameIndex
        {
            [DebuggerStepThrough]
            get
            {
                return false;
            }
        }

        public abstract int Count { get; }

        public IEnumerable<Item<TIndex, TType, TContent>> GetItems(params int[] filterMasks)
        {
            // The cast selects the ICollection overload instead of calling this method again;
            // calling with no masks passes an empty array and so takes the mask 0 path.
            return GetItems((ICollection<int>)filterMasks);
        }

        /// <summary>
        /// Results are yielded per mask in turn, so an item matching two masks is returned twice.
        /// This is an iterator, so a null filterMasks only throws once enumeration starts.
        /// </summary>
        public IEnumerable<Item<TIndex, TType, TContent>> GetItems(ICollection<int> filterMasks)
        {
            // With no masks the request falls back to mask 0, which collections that test all mask
            // bits treat as matching every item.
            if (filterMasks.Count == 0)
            {
                foreach (var item in GetItems(0))
                {
                    yield return item;
                }
                yield break;
            }
            foreach (var filterMask in filterMasks)
            {
                foreach (var item in GetItems(filterMask))
                {
                    yield return item;
                }
            }
        }

        public abstract IEnumerable<Item<TIndex, TType, TContent>> GetItems(int filterMask);

        internal abstract void Add(Item<TIndex, TType, TContent> item);

        internal abstract void Remove(Item<TIndex, TType, TContent> item);

        internal abstract bool CheckIndexExists(TIndex index);

        internal abstract void ChangeTypeExtension(Item<TIndex, TType, TContent> item, TType newType);

        public abstract bool TryGetItem(TIndex index, IList<int> typeIndexes, out Item<TIndex, TType, TContent> item);

        /// <summary>
        /// Matches both TryGetItemMethod overloads, letting callers choose single-index or
        /// multi-index lookup by index type.
        /// </summary>
        internal delegate bool TryGetItemDelegate<in T>(Collection<TIndex, TType, TContent> collection, T index, IList<int> typeIndexes, out Item<TIndex, TType, TContent> item) where T : IEquatable<T>;

        internal static bool TryGetItemMethod(Collection<TIndex, TType, TContent> collection, TIndex index, IList<int> typeIndexes, out Item<TIndex, TType, TContent> item)
        {
            return collection.TryGetItem(index, typeIndexes, out item);
        }

        /// <summary>
        /// Tries each candidate index in enumeration order and stops at the first hit. For example,
        /// with indexes X then Y both present, the item for X is returned. An empty MultiIndex or
        /// no hits yields false and a null item.
        /// </summary>
        internal static bool TryGetItemMethod(Collection<TIndex, TType, TContent> collection, MultiIndex<TIndex> index, IList<int> typeIndexes, out Item<TIndex, TType, TContent> item)
        {
            foreach (var multiIndex in index)
            {
                if (collection.TryGetItem(multiIndex, typeIndexes, out item))
                {
                    return true;
                }
            }
            item = null;
            return false;
        }

        public abstract IEnumerator<Item<TIndex, TType, TContent>> GetEnumerator();

        [DebuggerStepThrough]
        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// Debugger proxy that shows the collection's items as a flat list through
        /// DebugViewCollection.
        /// </summary>
        private sealed class DebugView : IDebugViewCollection
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            private readonly DebugViewCollection<Collection<TIndex, TType, TContent>, Item<TIndex, TType, TContent>> m_coll;

            public DebugView(Collection<TIndex, TType, TContent> collection)
            {
                m_coll = new DebugViewCollection<Collection<TIndex, TType, TContent>, Item<TIndex, TType, TContent>>(collection);
            }

            [DebuggerBrowsable(DebuggerBrowsableState.RootHidden)]
            public DebugItem[] Items
            {
                [DebuggerStepThrough]
                get { return m_coll.Items; }
            }
        }
    }
}
