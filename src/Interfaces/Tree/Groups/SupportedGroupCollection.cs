/*
 * Keeps an item type's supported groups in a sorted list keyed by group index, so enumeration,
 * Values and Groups all run in ascending index order. The constructor fills the list once from any
 * sequence, and later only reads it. Every lookup goes through the group index only, so two
 * GroupInfo objects with one index find the same entry.
 */
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;

namespace Quest.Schema.Common.Interfaces.Tree.Groups
{
    /// <summary>
    /// The groups of children an item type holds, by group index (a later declaration of a group replaces an earlier one).
    /// </summary>
    [DebuggerDisplay("Count: {Count}")]
    public sealed class SupportedGroupCollection : IEnumerable<SupportedGroup>
    {
        /// <summary>
        /// Shared instance with no groups: Count is 0, enumeration yields nothing and every
        /// Contains returns false.
        /// </summary>
        public static readonly SupportedGroupCollection Empty = new SupportedGroupCollection(new SupportedGroup[0]);

        private readonly SortedList<short, SupportedGroup> m_groups;

        public SupportedGroupCollection(IEnumerable<SupportedGroup> groups)
        {
            m_groups = new SortedList<short, SupportedGroup>();
            foreach (SupportedGroup group in groups)
            {
                // The indexer assignment is used rather than Add, so a repeated index does not
                // throw. For example, groups with indexes 3, 1, 3 leave Count 2 in the order 1, 3,
                // and the later group 3 is kept.
                m_groups[group.Group.Index] = group;
            }
        }

        public int Count
        {
            [DebuggerStepThrough]
            get { return m_groups.Count; }
        }

        public IEnumerable<GroupInfo> Groups
        {
            get
            {
                foreach (SupportedGroup group in m_groups.Values)
                {
                    yield return group.Group;
                }
            }
        }

        public bool Contains(GroupInfo group)
        {
            return m_groups.ContainsKey(group.Index);
        }

        public bool Contains(short groupIndex)
        {
            return m_groups.ContainsKey(groupIndex);
        }

        public bool TryGetValue(GroupInfo group, out SupportedGroup supportedGroup)
        {
            return m_groups.TryGetValue(group.Index, out supportedGroup);
        }

        public IEnumerator<SupportedGroup> GetEnumerator()
        {
            return m_groups.Values.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
