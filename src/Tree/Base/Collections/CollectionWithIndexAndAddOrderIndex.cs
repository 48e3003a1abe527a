/*
 * Extends the index dictionary with a list that records items in insertion order and stamps each
 * item's content with its position. Add and Remove keep the list and each item's order index
 * consistent with the list position, and GetEnumerator walks the list, so plain enumeration
 * follows insertion order while GetItems still follows the dictionary. The debug view adds an
 * order-index listing next to the inherited index listing.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Quest.Schema.Common.Interfaces.Tree;
using Quest.Schema.Common.Interfaces.Types;

namespace Quest.Schema.Common.Tree.Base.Collections
{
    [DebuggerTypeProxy(typeof(CollectionWithIndexAndAddOrderIndex<,,>.DebugView))]
    [DebuggerDisplay("Count: {Count}")]
    internal sealed class CollectionWithIndexAndAddOrderIndex<TIndex, TType, TContent> : CollectionWithIndex<TIndex, TType, TContent>
        where TIndex : IEquatable<TIndex>
        where TType : ITreeType
        where TContent : ItemContent<TIndex>
    {

        /// <summary>
        /// Parallel to the dictionary: same items, kept in the order they were added.
        /// </summary>
        private readonly List<Item<TIndex, TType, TContent>> m_indexList;

        public CollectionWithIndexAndAddOrderIndex(CollectionComparer<TIndex> comparer)
            : base(comparer)
        {
            m_indexList = new List<Item<TIndex, TType, TContent>>();
        }

        /// <summary>
        /// True because every item here carries an order index set from its list position.
        /// </summary>
        public override bool HasIntIndex
        {
            [DebuggerStepThrough]
            get
            {
                return true;
            }
        }

        internal override void Add(Item<TIndex, TType, TContent> item)
        {
            // The dictionary insert runs first, so a duplicate index throws before the list or the
            // item's order index change.
            base.Add(item);
            // The position is the count before appending and is zero-based: the first item gets 0,
            // the third gets 2.
            item.Content.SetOrderIndex(m_indexList.Count);
            m_indexList.Add(item);
        }

        /// <summary>
        /// After removal every remaining item is renumbered from 0, so order indexes stay dense and
        /// match list positions. For example, A, B and C at 0, 1 and 2 become A at 0 and C at 1
        /// once B is removed. Each removal therefore touches every remaining item.
        /// </summary>
        internal override void Remove(Item<TIndex, TType, TContent> item)
        {
            base.Remove(item);
            m_indexList.Remove(item);
            int i = 0;
            foreach (var tItem in m_indexList)
            {
                tItem.Content.SetOrderIndex(i++);
            }
        }

        /// <summary>
        /// Returns items in insertion order, unlike the inherited GetItems, which follows the
        /// dictionary.
        /// </summary>
        public override IEnumerator<Item<TIndex, TType, TContent>> GetEnumerator()
        {
            return m_indexList.GetEnumerator();
        }

        /// <summary>
        /// Debugger-only pairing of a list position with its item, labelled with both the order
        /// index and the item index.
        /// </summary>
        [DebuggerDisplay("{Value}", Name = "OrderIndex:{Key} Index:{Value.Index}")]
        private sealed class KeyValuePairs
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            private readonly int m_key;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            private readonly Item<TIndex, TType, TContent> m_value;

            public KeyValuePairs(int key, Item<TIndex, TType, TContent> value)
            {
                m_value = value;
                m_key = key;
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public int Key
            {
                [DebuggerStepThrough]
                get { return m_key; }
            }
            public Item<TIndex, TType, TContent> Value
            {
                [DebuggerStepThrough]
                get { return m_value; }
            }
        }

        private sealed class DebugView : CollectionWithIndex<TIndex, TType, TContent>.DebugView
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            private readonly CollectionWithIndexAndAddOrderIndex<TIndex, TType, TContent> m_dictionary;

            public DebugView(CollectionWithIndexAndAddOrderIndex<TIndex, TType, TContent> dictionary)
                : base(dictionary)
            {
                m_dictionary = dictionary;
            }

            /// <summary>
            /// Keys are list positions, which Add and Remove keep equal to each item's order index.
            /// </summary>
            public KeyValuePairs[] ItemsGroupedByOrderIndex
            {
                get
                {
                    var items = new KeyValuePairs[m_dictionary.m_indexList.Count];

                    int i = 0;
                    foreach (var item in m_dictionary.m_indexList)
                    {
                        items[i] = new KeyValuePairs(i, item);
                        ++i;
                    }
                    return items;
                }
            }

            /// <summary>
            /// Overridden only to show the inherited index listing collapsed in the debugger; the
            /// values are unchanged.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Collapsed)]
            public override Item<TIndex, TType, TContent>[] ItemsGroupedByIndex
            {
                [DebuggerStepThrough]
                get { return base.ItemsGroupedByIndex; }
            }
        }
    }
}
