using System.Collections.Generic;
using Quest.Schema.Common.Interfaces.Tree.Groups;
using Quest.Schema.Common.Interfaces.Viewer.Template.Editor;

namespace Quest.Schema.Common.Interfaces.Types
{
    /// <summary>A type as the tree places it: its tree groups, and for a group type its member types.</summary>
    public interface ITreeGroupsType
    {
        ITreeSet Set { get; }

        bool IsGroup { get; }

        int[] GroupIndexes { get; }

        IList<ITreeGroupsType> GroupTypes { get; }

        IList<GroupInfo> TreeGroups { get; }
    }

    /// <summary>An item type of a tree: the groups of children it holds and its custom loads.</summary>
    public interface ITreeType : ITreeGroupsType, IType
    {
        SupportedGroupCollection SupportedGroups { get; }

        IList<ViewSupportedLoad> CustomLoads { get; }

        bool HasChildren { get; }
    }

    /// <summary>A main type of a tree set.</summary>
    public interface ITreeMainType : IMainType, ITreeGroupsType, IViewEditType
    {
    }

    /// <summary>A type set of tree types.</summary>
    public interface ITreeSet : ITypeSet
    {
        ITreeType this[int index] { get; }

        IList<int> GetAllIndexes(GroupInfo group);

        IList<int> GetAllIndexes(short groupIndex);

        ITreeGroupsType GetGroupsType(int typeIndex);

        bool TryGetTreeType(int index, out ITreeGroupsType type);
    }
}
