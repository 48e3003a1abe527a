using System.Collections.Generic;

namespace Quest.Schema.Common.Interfaces.Viewer.Template.Editor
{
    /// <summary>A type as the tree template editor shows it.</summary>
    public interface IViewEditType
    {
        int Index { get; }

        IList<ViewSupportedLoad> CustomLoads { get; }

        ViewSupportedGroupList SupportedGroups { get; }

        IViewEditTreeSet Set { get; }
    }

    /// <summary>The types the tree template editor shows, by type index.</summary>
    public interface IViewEditTreeSet
    {
        ICollection<IViewEditType> ViewTypes { get; }

        bool TryGetViewEditType(int index, out IViewEditType type);
    }
}
