/*
 * Extends the comparison view for one source and one target. It adds rows of objects with pair
 * node content, separate trees of each side, and each side's dependency tree for a given platform.
 */
using System.Collections.Generic;
using Quest.Schema.Common.Interfaces.SyncObjects;
using Quest.Schema.Common.Interfaces.Viewer;
using Quest.Shared;

namespace Quest.Schema.Common.Interfaces.Model.Pair.Single
{
    /// <summary>
    /// The view of a comparison of two models, with the views of each side.
    /// </summary>
    public interface ISinglePairModelViewManager : IPairModelViewManager
    {
        /// <summary>
        /// The GetObjects overloads differ only in where the walk starts: at root tree levels or
        /// under a given node.
        /// </summary>
        IEnumerable<SelectedRowObject<PairModelTreeViewNodeContent>> GetObjects(params byte[] beginTreeLevels);

        IEnumerable<SelectedRowObject<PairModelTreeViewNodeContent>> GetObjects(TreeViewNode<string> rootNode);

        ITreeView<string, ModelTreeViewNodeContent, ModelTreeViewNodeOverviewContent> GetSourceView();

        ITreeView<string, ModelTreeViewNodeContent, ModelTreeViewNodeOverviewContent> GetTargetView();

        ITreeView<string, ModelTreeViewNodeContent, ModelTreeViewNodeOverviewContent> GetSourceDependenciesView(ProviderPlatforms platform);

        ITreeView<string, ModelTreeViewNodeContent, ModelTreeViewNodeOverviewContent> GetTargetDependenciesView(ProviderPlatforms platform);
    }
}
