/*
 * Stores items in a dictionary keyed by each item's Index, using the equality comparer from the
 * supplied CollectionComparer. Lookups and mask filters both test the item type index bitwise, and
 * an item matches a mask only when all of the mask's bits are set. Enumeration and filtering
 * follow the dictionary's value order.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using Quest.Schema.Common.Interfaces.Tree;
using Quest.Schema.Common.Interfaces.Types;

namespace Quest.Schema.Common.Tree.Base.Collections
{
    [DebuggerTypeProxy(typeof(CollectionWithIndex<,,>.DebugView))]
    [DebuggerDisplay("Count: {Count}")]
    internal class CollectionWithIndex<TIndex, TType, TContent> : Collection<TIndex, TType, TContent>
        where TIndex : IEquatable<TIndex>
        where TType : ITreeType
        where TContent : ItemContent<TIndex>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly Dictionary<TIndex, Item<TIndex, TType, TContent>> m_indexDictionary;

        internal CollectionWithIndex(CollectionComparer<TIndex> comparer)
        {
            // The comparer decides which indexes count as equal, so two items whose indexes the
            // comparer treats as equal cannot both be added.
            m_indexDictionary = new Dictionary<TIndex, Item<TIndex, TType, TContent>>(comparer.EqualityComparer);
        }

        public override int Count
        {
            [DebuggerStepThrough]
            get
            {
                return m_indexDictionary.Count;
            }
        }

        /// <summary>
        /// Dictionary.Add throws ArgumentException when the index is already present, so duplicates
        /// are rejected instead of being replaced.
        /// </summary>
        internal override void Add(Item<TIndex, TType, TContent> item)
        {
            m_indexDictionary.Add(item.Index, item);
        }

        /// <summary>
        /// Removes by the item's index, so it removes whatever item holds that index. An absent
        /// index is ignored.
        /// </summary>
        internal override void Remove(Item<TIndex, TType, TContent> item)
        {
            m_indexDictionary.Remove(item.Index);
        }

        internal override bool CheckIndexExists(TIndex index)
        {
            return m_indexDictionary.ContainsKey(index);
        }

        /// <summary>
        /// No-op: items are keyed only by index, so a type change needs no re-bucketing here.
        /// </summary>
        internal override void ChangeTypeExtension(Item<TIndex, TType, TContent> item, TType newType)
        {
        }

        /// <summary>
        /// An empty typeIndexes accepts any item with the index. Otherwise the item's type index
        /// must contain every bit of at least one entry. For example, type 0b0110 matches 0b0100
        /// because 0b0110 &amp; 0b0100 = 0b0100, but not 0b0101, because the result 0b0100 is not
        /// 0b0101. A miss or no matching type leaves item null.
        /// </summary>
        public override bool TryGetItem(TIndex index, IList<int> typeIndexes, out Item<TIndex, TType, TContent> item)
        {
            if (m_indexDictionary.TryGetValue(index, out item))
            {
                if (typeIndexes.Count == 0)
                    return true;
                foreach (var typeIndex in typeIndexes)
                {
                    if ((item.Type.Index & typeIndex) == typeIndex)
                        return true;
                }
            }

            item = null;
            return false;
        }

        /// <summary>
        /// Sealed, so subclasses keep dictionary order here. Mask 0 matches every item because x
        /// &amp; 0 is 0.
        /// </summary>
        public sealed override IEnumerable<Item<TIndex, TType, TContent>> GetItems(int filterMask)
        {
            foreach (var value in m_indexDictionary.Values)
            {
                if ((value.Type.Index & filterMask) == filterMask)
                    yield return value;
            }
        }

        public override IEnumerator<Item<TIndex, TType, TContent>> GetEnumerator()
        {
            return m_indexDictionary.Values.GetEnumerator();
        }

        protected class DebugView
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            private readonly CollectionWithIndex<TIndex, TType, TContent> m_dictionary;

            public DebugView(CollectionWithIndex<TIndex, TType, TContent> dictionary)
            {
                m_dictionary = dictionary;
            }

            [DebuggerBrowsable(DebuggerBrowsableState.RootHidden)]
            public virtual Item<TIndex, TType, TContent>[] ItemsGroupedByIndex
            {
                get
                {
                    // Snapshot copy so the debugger shows a fixed array rather than a live
                    // dictionary view.
                    var items = new Item<TIndex, TType, TContent>[m_dictionary.m_indexDictionary.Count];

                    int i = 0;
                    foreach (var pair in m_dictionary.m_indexDictionary)
                    {
                        items[i] = pair.Value;
                        ++i;
                    }
                    return items;
                }
            }
        }
    }
}
