/*
 * Contract of a property holder in a tree: its name, its type index and its parent's, broken and
 * fake flags, and its properties. It also resolves search levels into name levels and lists its
 * children, either all of them or by integer filters.
 */
using System.Collections.Generic;
using Quest.Schema.Common.Interfaces.ObjectProperties.Collection;
using Quest.Schema.Common.Interfaces.Tree.Search;

namespace Quest.Schema.Common.Interfaces
{
    /// <summary>
    /// An object holding property values: a model object or a placeholder for a path.
    /// </summary>
    public interface IPropertyHolder
    {
        string Name { get; }
        int TypeIndex { get; }
        IPropertyHolder Parent { get; }
        int ParentTypeIndex { get; }
        bool IsBroken { get; }
        bool IsFake { get; }
        IPropertyCollection Properties { get; }

        SearchLevels<string> ResolveLevels(SearchLevels levels);
        SearchLevels<string> ResolveLevelsToStrong(SearchLevels levels);
        SearchLevels<string> GetSearchLevels();
        IEnumerable<IPropertyHolder> GetChildren();
        IEnumerable<IPropertyHolder> GetChildren(params int[] filters);
    }
}
