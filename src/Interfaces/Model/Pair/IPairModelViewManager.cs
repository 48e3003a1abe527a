/*
 * Declares the contract of a comparison view. It extends the model view manager with the pair
 * tree, the templates for the main and dependency trees, counts of objects per compare status, the
 * selection, node lookup and each side's script. Because it is IDisposable, whoever holds an
 * instance must dispose it.
 */
using System;
using System.Collections.Generic;
using Quest.Schema.Common.Interfaces.Compare;
using Quest.Schema.Common.Interfaces.SyncObjects;
using Quest.Schema.Common.Interfaces.Tree.Search;
using Quest.Schema.Common.Interfaces.Viewer;
using Quest.Schema.Common.Interfaces.Viewer.Template;
using Quest.Shared;

namespace Quest.Schema.Common.Interfaces.Model.Pair
{
    /// <summary>
    /// The view of a comparison: the pair tree, its overview, the selection and the object scripts.
    /// </summary>
    public interface IPairModelViewManager : IModelViewManager, IDisposable
    {
        ITreeView<string, PairModelTreeViewNodeContent, PairModelTreeViewNodeOverviewContent> GetTreeView();

        TreeViewTemplate Template { get; set; }

        TreeViewTemplate DependenciesTemplate { get; set; }

        ProviderPlatforms Platform { get; }

        /// <summary>
        /// The two overloads differ only in whether a selection narrows what is counted.
        /// </summary>
        IDictionary<CompareStatuses, PairObjectCounter> GetOverview(int[] ignoredTypes, params byte[] rootBeginTreeLevels);

        IDictionary<CompareStatuses, PairObjectCounter> GetOverview(SelectedObjectCollection selectedObjects, int[] ignoredTypes, params byte[] rootBeginTreeLevels);

        SelectedObjectCollection GetAllSelectedObjects(params byte[] rootBeginTreeLevels);

        bool CanCheckNode(TreeViewNode<string> node);

        /// <summary>
        /// Returns whether a node exists at the path and gives it through node.
        /// </summary>
        bool TryGetNode(SearchLevels<string> levels, out TreeViewNode<string> node);

        IEnumerable<SearchLevels<string>> GetChildren(byte treeLevel, params int[] types);

        /// <summary>
        /// One call returns both sides' scripts through out parameters.
        /// </summary>
        void GetObjectScripts(SearchLevels<string> levels, out string sourceScript, out string targetScript);
    }
}
