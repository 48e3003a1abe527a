using System;
using System.Diagnostics;

namespace Quest.Schema.Common.Interfaces.Tree.Groups
{
    /// <summary>
    /// A group of the tree: items of the types placed in it are children of an item whose type supports it.
    /// Groups are equal and ordered by their index.
    /// </summary>
    [DebuggerDisplay("Group {Index}")]
    public sealed class GroupInfo : IEquatable<GroupInfo>, IComparable<GroupInfo>
    {
        private readonly short m_index;
        private readonly bool m_hasOrderIndex;

        public GroupInfo(short index)
        {
            m_index = index;
        }

        /// <param name="index">Group index.</param>
        /// <param name="hasOrderIndex">The group's collections keep the add order of their items (an order index in the content).</param>
        public GroupInfo(short index, bool hasOrderIndex)
            : this(index)
        {
            m_hasOrderIndex = hasOrderIndex;
        }

        public short Index
        {
            [DebuggerStepThrough]
            get { return m_index; }
        }

        public bool HasOrderIndex
        {
            [DebuggerStepThrough]
            get { return m_hasOrderIndex; }
        }

        public bool Equals(GroupInfo other)
        {
            return !ReferenceEquals(other, null) && other.m_index == m_index;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as GroupInfo);
        }

        public override int GetHashCode()
        {
            return m_index;
        }

        public int CompareTo(GroupInfo other)
        {
            return ReferenceEquals(other, null) ? 1 : m_index.CompareTo(other.m_index);
        }

        public override string ToString()
        {
            return m_index.ToString();
        }
    }
}
