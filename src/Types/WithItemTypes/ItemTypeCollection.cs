/*
 * A read-only collection of item types, keyed and sorted by each type's Index. Lookups by type
 * index combine the key with the main type's index using bitwise OR. The constructor copies the
 * list into a SortedList, so enumeration, GetByIndex and GetFilteredTypes all follow ascending
 * Index order. GetFilteredTypes keeps the types whose Index passes BitWorker.ContainsBitMask for
 * the given masks.
 */
using System.Collections.Generic;
using System.Diagnostics;
using Quest.Schema.Common.Base;
using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.Interfaces.Types;
using Quest.Shared;
using Quest.Shared.Collections;
using Quest.Shared.Diagnostics;

namespace Quest.Schema.Common.Types.WithItemTypes
{

    [DebuggerTypeProxy(typeof(ItemTypeCollection<>.DebugView))]
    public sealed class ItemTypeCollection<TItemType> : IEnumerable<TItemType>
        where TItemType : ConcreteObjectBase<int>, IType
    {
        private readonly int m_mainTypeIndex;
        private readonly SortedList<int, TItemType> m_list;

        /// <summary>
        /// A null list throws ArgumentNullException. Two items with the same Index make
        /// SortedList.Add throw ArgumentException, so indexes must be unique.
        /// </summary>
        public ItemTypeCollection(int mainTypeIndex, IList<TItemType> list)
        {
            if (ReferenceEquals(list, null))
            {
                throw new System.ArgumentNullException("list");
            }
            m_list = new SortedList<int, TItemType>(list.Count);
            foreach (TItemType p in list)
            {
                m_list.Add(p.Index, p);
            }
            m_mainTypeIndex = mainTypeIndex;
        }

        private sealed class DebugView : IDebugViewCollection
        {
            private readonly DebugViewCollection<ItemTypeCollection<TItemType>, TItemType> m_view;

            public DebugView(ItemTypeCollection<TItemType> collection)
            {
                m_view = new DebugViewCollection<ItemTypeCollection<TItemType>, TItemType>(collection);
            }

            [DebuggerBrowsable(DebuggerBrowsableState.RootHidden)]
            public DebugItem[] Items
            {
                [DebuggerStepThrough]
                get { return m_view.Items; }
            }
        }

        public int Count
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return m_list.Count;
            }
        }

        /// <summary>
        /// The index is a zero-based position in sorted order, not a type index; a position at or
        /// past Count throws ArgumentOutOfRangeException.
        /// </summary>
        public TItemType GetByIndex(int index)
        {
            return m_list.Values[index];
        }

        /// <summary>
        /// The key is mainTypeIndex OR typeIndex: main 0x100 and type 0x3 look up 0x103. A missing
        /// key throws KeyNotFoundException.
        /// </summary>
        public TItemType this[int typeIndex]
        {
            get
            {
                return m_list[m_mainTypeIndex | typeIndex];
            }
        }

        /// <summary>
        /// A shared instance with main type index 0, built from NullList.
        /// </summary>
        public static readonly ItemTypeCollection<TItemType> Empty = new ItemTypeCollection<TItemType>(0, NullList<TItemType>.Instance);

        /// <summary>
        /// Uses the same OR-combined key as the indexer, but returns false for a missing key
        /// instead of throwing.
        /// </summary>
        public bool TryGetValue(int typeIndex, out TItemType type)
        {
            return m_list.TryGetValue(m_mainTypeIndex | typeIndex, out type);
        }


        #region enumeration

        /// <summary>
        /// An iterator, so nothing runs until enumeration. Calling it with no masks yields every
        /// type in Index order.
        /// </summary>
        public IEnumerable<TItemType> GetFilteredTypes(params int[] masks)
        {
            if (masks.Length == 0)
            {
                foreach (TItemType type in this)
                {
                    yield return type;
                }
            }
            else
            {
                foreach (TItemType type in this)
                {
                    if (BitWorker.ContainsBitMask(type.Index, masks))
                    {
                        yield return type;
                    }
                }
            }
        }

        /// <summary>
        /// Yields values in ascending Index order, the SortedList key order.
        /// </summary>
        public IEnumerator<TItemType> GetEnumerator()
        {
            return m_list.Values.GetEnumerator();
        }

        #region Implementation of IEnumerable

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        #endregion

        #endregion

    }
}
