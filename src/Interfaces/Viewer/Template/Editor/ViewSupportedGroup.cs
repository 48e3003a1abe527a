using System.Collections.Generic;
using System.Diagnostics;
using Quest.Schema.Common.Interfaces.Tree.Groups;

namespace Quest.Schema.Common.Interfaces.Viewer.Template.Editor
{
    /// <summary>
    /// A group of children an edited type holds, with every type index placed in that group.
    /// </summary>
    [DebuggerDisplay("Group {Group.Index} Types:{TypeIndexes.Count}")]
    public sealed class ViewSupportedGroup
    {
        private readonly GroupInfo m_group;
        private readonly IList<int> m_typeIndexes;

        public ViewSupportedGroup(GroupInfo group, IList<int> typeIndexes)
        {
            m_group = group;
            m_typeIndexes = typeIndexes;
        }

        public GroupInfo Group
        {
            [DebuggerStepThrough]
            get { return m_group; }
        }

        public IList<int> TypeIndexes
        {
            [DebuggerStepThrough]
            get { return m_typeIndexes; }
        }
    }

    /// <summary>The supported groups of an edited type.</summary>
    public sealed class ViewSupportedGroupList : List<ViewSupportedGroup>
    {
        public ViewSupportedGroupList(int capacity)
            : base(capacity)
        {
        }
    }
}
