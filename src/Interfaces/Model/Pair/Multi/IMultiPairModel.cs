using Quest.Schema.Common.Interfaces.Tree.Search;
using Quest.Schema.Common.Interfaces.Viewer;

namespace Quest.Schema.Common.Interfaces.Model.Pair.Multi
{
    /// <summary>
    /// One source model compared with several target models (storages).
    /// </summary>
    public interface IMultiPairModel
    {
        ISingleModel Source { get; }

        /// <summary>
        /// The target model of a real target index.
        /// </summary>
        ISingleModel GetTarget(int realTargetIndex);

        /// <summary>
        /// The pair view; its content argument is the real index of the target whose statuses it shows.
        /// </summary>
        ITreeView<string, MultiPairModelTreeViewNodeContent, PairModelTreeViewNodeOverviewContent> GetTreeView(ISearchLevelsLocalizer nameResolver);

        /// <summary>
        /// The real index of the target of a valid index, -1 if there is none.
        /// </summary>
        int GetRealTargetIndex(int validTargetIndex);

        StorageDescriptor GetValidTargetDescriptor(int validTargetIndex);

        StorageDescriptor[] GetValidTargetDescriptors();

        /// <summary>
        /// The root object of a tree level.
        /// </summary>
        IPairModelObject GetObject(byte treeLevel);
    }
}
