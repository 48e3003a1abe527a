using System.Diagnostics;

namespace Quest.Schema.Common.Interfaces.Tree.Groups
{
    /// <summary>
    /// A group of children an item type holds, with the type index masks its collection is split by.
    /// </summary>
    [DebuggerDisplay("Group {Group.Index} Masks:{TypeIndexMasks.Count}")]
    public sealed class SupportedGroup
    {
        private readonly GroupInfo m_group;
        private readonly TypeMaskList m_typeIndexMasks;

        public SupportedGroup(GroupInfo group, int[] typeIndexMasks)
        {
            m_group = group;
            m_typeIndexMasks = new TypeMaskList(typeIndexMasks ?? new int[0]);
        }

        public GroupInfo Group
        {
            [DebuggerStepThrough]
            get { return m_group; }
        }

        public TypeMaskList TypeIndexMasks
        {
            [DebuggerStepThrough]
            get { return m_typeIndexMasks; }
        }
    }
}
