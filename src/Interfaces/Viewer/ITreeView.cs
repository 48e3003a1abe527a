/*
 * Declares a navigator that lays out an object tree by a TreeViewTemplate. Initialize sets the
 * template. After that, nodes are found by tree level or by object path, their child nodes and
 * type indexes are listed, and their full or overview content is produced. The content type
 * parameters are covariant, so a view with a derived content type can stand where a base content
 * type is expected. Clone returns another view of the same interface.
 */
using System;
using System.Collections.Generic;
using Quest.Schema.Common.Interfaces.Tree.Search;
using Quest.Schema.Common.Interfaces.Viewer.Template;

namespace Quest.Schema.Common.Interfaces.Viewer
{
    /// <summary>
    /// A view that gives the content of its nodes.
    /// </summary>
    public interface IViewWithNodeContent<TIndex, out TNodeContent>
        where TNodeContent : ViewNodeContent
    {
        TNodeContent GetContent(TreeViewNode<TIndex> node);
    }

    /// <summary>
    /// Navigator over an object tree shaped by a template.
    /// </summary>
    public interface ITreeView<TIndex, out TNodeContent, out TNodeOverviewContent> : IViewWithNodeContent<TIndex, TNodeContent>
        where TNodeContent : ViewNodeContent
        where TNodeOverviewContent : ViewNodeOverviewContent
    {
        event EventHandler TemplateChanged;

        TreeViewTemplate Template { get; }

        bool IsInitialized { get; }

        bool ShowEmptyFolders { get; set; }

        object ContentArgument { get; set; }

        void Initialize(TreeViewTemplate template);

        TreeViewNode<TIndex> GetNode(byte treeLevel);

        TreeViewNode<TIndex> GetNode(SearchLevels<TIndex> objPath);

        /// <summary>
        /// Unlike GetNode, which returns the node directly, TryGetNode reports through a bool
        /// whether the path matched a node.
        /// </summary>
        bool TryGetNode(SearchLevels<TIndex> levels, out TreeViewNode<TIndex> node);

        IEnumerable<TreeViewNode<TIndex>> GetItems(TreeViewNode<TIndex> node, bool recurseFolders);

        IEnumerable<TreeViewNode<TIndex>> GetItems(TreeViewNode<TIndex> node, ItemsIndex itemsIndex);

        IEnumerable<int> GetTypeIndexes(TreeViewNode<TIndex> node, bool recurseFolders);

        /// <summary>
        /// This overload takes the parent node alongside the node, in addition to the single-node
        /// GetContent it inherits.
        /// </summary>
        TNodeContent GetContent(TreeViewNode<TIndex> node, TreeViewNode<TIndex> parent);

        TNodeOverviewContent GetOverviewContent(TreeViewNode<TIndex> node);

        ITreeView<TIndex, TNodeContent, TNodeOverviewContent> Clone();
    }
}
