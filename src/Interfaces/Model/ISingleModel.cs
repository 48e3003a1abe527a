using Quest.Schema.Common.Interfaces.Tree.Search;
using Quest.Schema.Common.Interfaces.Viewer;

namespace Quest.Schema.Common.Interfaces.Model
{
    /// <summary>
    /// A model loaded from one source (a database or a script folder).
    /// </summary>
    public interface ISingleModel
    {
        /// <summary>
        /// The platform and server version of the source.
        /// </summary>
        Divisor Divisor { get; }

        FriendlyName FriendlyName { get; }

        ITreeView<string, ModelTreeViewNodeContent, ModelTreeViewNodeOverviewContent> GetTreeView(ISearchLevelsLocalizer nameResolver);

        /// <summary>
        /// The object at the path, null if the model has none.
        /// </summary>
        IModelObject GetObject(SearchLevels<string> levels);

        /// <summary>
        /// Whether the path leads to a child object (a column, an index...) rather than a standalone one.
        /// </summary>
        bool IsChild(SearchLevels<string> levels);
    }
}
