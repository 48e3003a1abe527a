using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.Interfaces.Viewer;

namespace Quest.Schema.Common.Tree.Viewer
{
	public sealed partial class TreeView<TIndex, TType, TContent, TNodeContent, TNodeOverviewContent>
	{
		/// <summary>
		/// Gets the content of the node with no parent node.
		/// </summary>
		public TNodeContent GetContent(TreeViewNode<TIndex> node)
		{
			return GetContent(node, null);
		}

		/// <summary>
		/// The index is allowed if the tree's type set has a type it selects.
		/// </summary>
		private bool AllowIndex(ItemsIndex index)
		{
			// The set must give at least one type index for the group, or nothing is allowed. A
			// mask matches only when all of its bits are set: typeIndex 6 passes mask 2 but fails
			// mask 1.
			foreach(int typeIndex in Tree.Type.Set.GetAllIndexes(index.Group))
			{
				if(index.IsOnlyGroup) return true;
				foreach(int mask in index.TypeIndexes)
				{
					if((typeIndex & mask) == mask) return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Type index of the node's object; the node of the tree itself has an empty path.
		/// </summary>
		private int GetTypeIndex(TreeViewNode<TIndex> node)
		{
			// With an empty path, the type comes from the tree item the path resolves to, not from
			// a level.
			return node.Levels.Count == 0 ? GetTreeItem(node.Levels).Type.Index : node.Levels.LastLevel.TypeIndex;
		}
	}
}
