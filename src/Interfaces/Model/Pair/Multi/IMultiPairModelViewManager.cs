using System.Collections.Generic;
using Quest.Schema.Common.Interfaces.Compare;
using Quest.Schema.Common.Interfaces.SyncObjects;
using Quest.Schema.Common.Interfaces.Viewer;

namespace Quest.Schema.Common.Interfaces.Model.Pair.Multi
{
    /// <summary>
    /// The view of a comparison of one source with several targets; one target is shown at a time.
    /// </summary>
    public interface IMultiPairModelViewManager : IPairModelViewManager
    {
        /// <summary>
        /// The valid index of the shown target.
        /// </summary>
        int TargetIndex { get; set; }

        StorageDescriptor[] GetTargetDescriptors();

        int GetRealTargetIndex(int validTargetIndex);

        IDictionary<StorageIndex, IDictionary<CompareStatuses, PairObjectCounter>> GetMultiOverview(SelectedObjectCollection selectedObjects, int[] ignoredTypes, params byte[] rootBeginTreeLevels);

        IEnumerable<SelectedRowObject<MultiPairModelTreeViewNodeContent>> GetObjects(params byte[] beginTreeLevels);

        IEnumerable<SelectedRowObject<MultiPairModelTreeViewNodeContent>> GetObjects(TreeViewNode<string> rootNode);
    }
}
