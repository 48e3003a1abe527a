using Quest.Schema.Common.Interfaces.Tree.Search;
using Quest.Schema.Common.Interfaces.Viewer;

namespace Quest.Schema.Common.Interfaces.Model.Pair.Single
{
    /// <summary>
    /// Two models compared with each other.
    /// </summary>
    public interface ISinglePairModel
    {
        ISingleModel Source { get; }

        ISingleModel Target { get; }

        ITreeView<string, PairModelTreeViewNodeContent, PairModelTreeViewNodeOverviewContent> GetTreeView(ISearchLevelsLocalizer nameResolver);

        /// <summary>
        /// The root object of a tree level.
        /// </summary>
        IPairModelObject GetObject(byte treeLevel);

        /// <summary>
        /// The pair object at the path, null if neither side has it.
        /// </summary>
        IPairModelObject FindObject(SearchLevels<string> levels);
    }
}
