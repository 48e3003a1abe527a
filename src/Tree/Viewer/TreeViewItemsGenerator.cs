/*
 * Combines several node-producing delegates into one: GetItems calls each delegate in constructor
 * order with the same tree view, item, template and descriptor, and yields their nodes one after
 * another.
 */
using System.Collections.Generic;
using Quest.Schema.Common.Interfaces.Types;
using Quest.Schema.Common.Interfaces.Viewer.Template;
using Quest.Schema.Common.Tree.Base;
using Quest.Schema.Common.Interfaces.Viewer;
using Quest.Schema.Common.Interfaces.Tree;

namespace Quest.Schema.Common.Tree.Viewer {
    internal sealed class TreeViewItemsGenerator<TIndex, TType, TContent, TNodeContent, TNodeOverviewContent>
        where TIndex : System.IEquatable<TIndex>
        where TType : IType, ITreeType
        where TContent : ItemContent<TIndex>
        where TNodeContent : ViewNodeContent
        where TNodeOverviewContent: ViewNodeOverviewContent
    {
        /// <summary>
        /// The params array is stored as given, not copied; with no delegates GetItems yields an
        /// empty sequence.
        /// </summary>
        public TreeViewItemsGenerator(params System.Func<TreeView<TIndex, TType, TContent, TNodeContent, TNodeOverviewContent>, Item<TIndex, TType, TContent>, TemplateItemBase, TreeViewNodeDescriptor, IEnumerable<TreeViewNode<TIndex>>>[] list) {
            m_list = list;
        }

        public IEnumerable<TreeViewNode<TIndex>> GetItems(TreeView<TIndex, TType, TContent, TNodeContent, TNodeOverviewContent> treeView, Item<TIndex, TType, TContent> treeItem, TemplateItemBase itemDescription, TreeViewNodeDescriptor descriptor)
        {
            // As an iterator, nothing runs until the result is enumerated, and each new
            // enumeration calls every delegate again.
            foreach(var gen in m_list)
            {
                foreach(var item in gen(treeView, treeItem, itemDescription, descriptor))
                {
                    yield return item;
                }
            }
        }

        private readonly System.Func<TreeView<TIndex, TType, TContent, TNodeContent, TNodeOverviewContent>, Item<TIndex, TType, TContent>, TemplateItemBase, TreeViewNodeDescriptor, IEnumerable<TreeViewNode<TIndex>>>[] m_list;
    }
}
