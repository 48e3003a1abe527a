using System.Collections.Generic;
using System.Diagnostics;

namespace Quest.Schema.Common.Interfaces
{
    /// <summary>
    /// Selects children of a tree item: a group, the type masks in it (none: the whole group)
    /// and optionally the children of the selected items to show instead of them.
    /// </summary>
    public sealed class ItemsIndex
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly short m_group;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly IList<int> m_typeIndexes;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly IList<ItemsIndex> m_subItemIndexes;

        public ItemsIndex(short group, params int[] typeIndexes)
            : this(group, typeIndexes, new ItemsIndex[0])
        {
        }

        public ItemsIndex(short group, IList<int> typeIndexes, params ItemsIndex[] subItemIndexes)
        {
            m_group = group;
            m_typeIndexes = typeIndexes;
            m_subItemIndexes = subItemIndexes;
        }

        public short Group
        {
            [DebuggerStepThrough]
            get { return m_group; }
        }

        public bool IsOnlyGroup
        {
            get { return m_typeIndexes.Count == 0; }
        }

        public IList<int> TypeIndexes
        {
            [DebuggerStepThrough]
            get { return m_typeIndexes; }
        }

        public bool HasSubItemIndexes
        {
            get { return m_subItemIndexes.Count != 0; }
        }

        public IEnumerable<ItemsIndex> SubItemIndexes
        {
            [DebuggerStepThrough]
            get { return m_subItemIndexes; }
        }

        /// <summary>
        /// Type index of a low level index (0: the whole group).
        /// </summary>
        public int Value
        {
            get { return IsOnlyGroup ? 0 : m_typeIndexes[0]; }
        }

        /// <summary>
        /// The indexes of the items finally selected, one per type.
        /// </summary>
        public IEnumerable<ItemsIndex> GetLowLevelIndexes()
        {
            if (HasSubItemIndexes)
            {
                foreach (var sub in m_subItemIndexes)
                {
                    foreach (var index in sub.GetLowLevelIndexes())
                    {
                        yield return index;
                    }
                }
            }
            else if (m_typeIndexes.Count <= 1)
            {
                yield return this;
            }
            else
            {
                foreach (var typeIndex in m_typeIndexes)
                {
                    yield return new ItemsIndex(m_group, typeIndex);
                }
            }
        }
    }
}
