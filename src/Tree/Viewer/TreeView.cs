/*
 * Builds display nodes for a tree from a view template, which decides for each item type which
 * child indexes, custom loads and folders show up, and in what order. Callers pass Initialize a
 * template first, since almost every node method reads Template directly. Node lookups resolve a
 * node's search levels back to a tree item, build child nodes, and then fetch per-node content
 * through the content controller. Child listing picks one of two static generators by folder
 * position, and each one sorts by generated names or folder names when sorting is on. Clone shares
 * the tree, template, controllers and name generator, but gets a fresh generation context.
 */
using System;
using System.Collections.Generic;
using System.Threading;

using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.Interfaces.Tree;
using Quest.Schema.Common.Interfaces.Tree.Search;
using Quest.Schema.Common.Interfaces.Types;
using Quest.Schema.Common.Interfaces.Viewer;
using Quest.Schema.Common.Interfaces.Viewer.Template;
using Quest.Schema.Common.Tree.Base;
using Quest.Shared.Collections;

namespace Quest.Schema.Common.Tree.Viewer
{
	public sealed partial class TreeView<TIndex, TType, TContent, TNodeContent, TNodeOverviewContent> : 
		ITreeView<TIndex, TNodeContent, TNodeOverviewContent>
		where TIndex : IEquatable<TIndex>
		where TType : IType, ITreeType
		where TContent : ItemContent<TIndex>
		where TNodeContent : ViewNodeContent
		where TNodeOverviewContent : ViewNodeOverviewContent
	{
		private EventHandler m_templateChanged;

		public event EventHandler TemplateChanged
		{
			add
			{
				// Lock-free subscribe: if another thread swaps the field between the read and the
				// exchange, CompareExchange returns the newer value and the loop retries on top of
				// it.
				EventHandler originalValue = m_templateChanged;
				EventHandler assumedValue;
				do
				{
					assumedValue = originalValue;
					originalValue = Interlocked.CompareExchange(ref m_templateChanged,
																(EventHandler)Delegate.Combine(assumedValue, value),
																assumedValue);
				} while(!ReferenceEquals(originalValue, assumedValue));
			}
			remove
			{
				// Same retry loop as add; removing the last handler leaves the field null.
				EventHandler originalValue = m_templateChanged;
				EventHandler assumedValue;
				do
				{
					assumedValue = originalValue;
					originalValue = Interlocked.CompareExchange(ref m_templateChanged,
																(EventHandler)Delegate.Remove(assumedValue, value),
																assumedValue);
				} while(!ReferenceEquals(originalValue, assumedValue));
			}
		}

		private void OnTemplateChanged()
		{
			// Copying to a local means the null check and the call see the same delegate, even if
			// a handler is removed concurrently.
			EventHandler templateChanged = m_templateChanged;
			if(templateChanged != null)
			{
				templateChanged(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Keyed by folder position, and the two generators get the folder and item delegates in
		/// opposite order. Any key other than Before or After makes the SortedList indexer throw
		/// KeyNotFoundException.
		/// </summary>
		private static readonly SortedList<FolderPositions, TreeViewItemsGenerator<TIndex, TType, TContent, TNodeContent, TNodeOverviewContent>> ms_itemsGeneratorsList =
			new SortedList<FolderPositions, TreeViewItemsGenerator<TIndex, TType, TContent, TNodeContent, TNodeOverviewContent>>(2)
				{
					{
						FolderPositions.Before,
						new TreeViewItemsGenerator<TIndex, TType, TContent, TNodeContent, TNodeOverviewContent>(
							GetFoldersOnly,
							GetItemsOnly
						)
					},
					{
						FolderPositions.After,
						new TreeViewItemsGenerator<TIndex, TType, TContent, TNodeContent, TNodeOverviewContent>(
							GetItemsOnly,
							GetFoldersOnly
						)
					},
				};

		private static IComparer<string> GetComparer(SortDirections direction)
		{
			// Any direction other than Up is wrapped by Comparers.GetBackwardComparer. None never
			// reaches here because both callers branch away from it first.
			if(direction == SortDirections.Up)
			{
				return StringComparer.InvariantCulture;
			}
			return Comparers.GetBackwardComparer(StringComparer.InvariantCulture);
		}

		private static IEnumerable<TreeViewNode<TIndex>> GetItemsOnly(TreeView<TIndex, TType, TContent, TNodeContent, TNodeOverviewContent> treeView, Item<TIndex, TType, TContent> treeItem, TemplateItemBase itemDescription, TreeViewNodeDescriptor descriptor)
		{
			// The sorted path below builds and sorts its whole list at call time, while the
			// unsorted path is a lazy iterator that runs again on each enumeration.
			if(descriptor.Sorting.ItemsSorting == SortDirections.None)
			{
				return GetItemsWithoutSortingOnly(treeView, treeItem, itemDescription);
			}

			// Keys are the name generator's names, so items sort by display name and not by index
			// or load order.
			PairList<string, TreeViewNode<TIndex>> itemsPairList = new PairList<string, TreeViewNode<TIndex>>();

			foreach(ItemsIndex index in itemDescription.ItemsIndexes)
			{
				foreach(Item<TIndex, TType, TContent> item in treeItem.Children.GetItems(index))
				{
					itemsPairList.Add(treeView.m_nameGenerator.GenerateName(item),
					                  treeView.CreateItemNode(item));
				}
			}

			foreach(int load in itemDescription.CustomLoads)
			{
				// The template stores loads as int, but the controller and node take a byte, so
				// the value is narrowed here.
				byte loadType = (byte)load;
				foreach(Item<TIndex, TType, TContent> item in treeView.m_customLoadController.GetItems(treeItem, loadType))
				{
					itemsPairList.Add(treeView.m_nameGenerator.GenerateName(item),
									  treeView.CreateItemNode(item, loadType));
				}
			}

			IComparer<string> comparer = GetComparer(descriptor.Sorting.ItemsSorting);

			// Only the name keys are compared, and the values come back in the sorted key order.
			itemsPairList.Sort((pair, valuePair) => comparer.Compare(pair.Key, valuePair.Key));

			return itemsPairList.Values;
		}

		private static IEnumerable<TreeViewNode<TIndex>> GetItemsWithoutSortingOnly(TreeView<TIndex, TType, TContent, TNodeContent, TNodeOverviewContent> treeView, Item<TIndex, TType, TContent> treeItem, TemplateItemBase itemDescription)
		{
			foreach(ItemsIndex objIndex in itemDescription.ItemsIndexes)
			{
				foreach(Item<TIndex, TType, TContent> item in treeItem.Children.GetItems(objIndex))
				{
					yield return treeView.CreateItemNode(item);
				}
			}

			// Custom-load items always follow the indexed children here, in template order.
			foreach(int load in itemDescription.CustomLoads)
			{
				byte loadValue = (byte)load;
				foreach(Item<TIndex, TType, TContent> item in treeView.m_customLoadController.GetItems(treeItem, loadValue))
				{
					yield return treeView.CreateItemNode(item, loadValue);
				}
			}
		}

		private static IEnumerable<TreeViewNode<TIndex>> GetFoldersOnly(TreeView<TIndex, TType, TContent, TNodeContent, TNodeOverviewContent> treeView, Item<TIndex, TType, TContent> treeItem, TemplateItemBase itemDescription, TreeViewNodeDescriptor descriptor)
		{
			if(descriptor.Sorting.FoldersSorting == SortDirections.None)
			{
				return GetFoldersWithoutSortingOnly(treeView, treeItem, itemDescription);
			}

			PairList<string, TreeViewNode<TIndex>> foldersPairList = new PairList<string, TreeViewNode<TIndex>>();

			foreach(TemplateFolder folder in itemDescription.Folders)
			{
				// A folder is dropped when the template lets nothing into it. An empty one is
				// dropped too, unless ShowEmptyFolders is set.
				if(!treeView.AllowChildren(folder)) continue;
				bool hasChildren = treeView.HasChildren(treeItem, folder);
				if(!treeView.ShowEmptyFolders && !hasChildren) continue;

				// Folders sort by their template name, not by generated item names.
				foldersPairList.Add(folder.Name,
				                    CreateFolderNode(treeItem, folder, hasChildren));
			}

			IComparer<string> comparer = GetComparer(descriptor.Sorting.FoldersSorting);

			foldersPairList.Sort((pair, valuePair) => comparer.Compare(pair.Key, valuePair.Key));

			return foldersPairList.Values;
		}

		private static IEnumerable<TreeViewNode<TIndex>> GetFoldersWithoutSortingOnly(TreeView<TIndex, TType, TContent, TNodeContent, TNodeOverviewContent> treeView, Item<TIndex, TType, TContent> treeItem, TemplateItemBase itemDescription)
		{
			foreach(TemplateFolder folder in itemDescription.Folders)
			{
				if(!treeView.AllowChildren(folder)) continue;
				bool hasChildren = treeView.HasChildren(treeItem, folder);
				// This iterator is lazy, so ShowEmptyFolders is read when enumeration happens, not
				// when the method is called.
				if(!treeView.ShowEmptyFolders && !hasChildren) continue;

				yield return CreateFolderNode(treeItem, folder, hasChildren);
			}
		}

		private bool m_showEmptyFolders;

		private readonly TreeViewContentNodeControllerBase<TIndex, TType, TContent, TNodeContent, TNodeOverviewContent> m_contentController;
		private readonly TreeViewCustomLoadController<TIndex, TType, TContent>                                          m_customLoadController;
		private readonly ContentGenerationContext<TIndex, TType, TContent>                                             m_contentGenerationContext;

		/// <summary>
		/// Creates a new custom load controller of its own, so none is shared with other views.
		/// </summary>
		public TreeView(Base.Tree<TIndex, TType, TContent> tree, TreeViewContentNodeControllerBase<TIndex, TType, TContent, TNodeContent, TNodeOverviewContent> contentController, NodeNameGenerator<TIndex, TType, TContent> nameGenerator)
			: this(tree, contentController, new TreeViewCustomLoadController<TIndex, TType, TContent>(), nameGenerator)
		{ }

		public TreeView(Base.Tree<TIndex, TType, TContent> tree, TreeViewContentNodeControllerBase<TIndex, TType, TContent, TNodeContent, TNodeOverviewContent> contentController, TreeViewCustomLoadController<TIndex, TType, TContent> customLoadController, NodeNameGenerator<TIndex, TType, TContent> nameGenerator)
		{
			if(tree == null) throw new ArgumentNullException("tree");
			if(contentController == null) throw new ArgumentNullException("contentController");
			if(customLoadController == null) throw new ArgumentNullException("customLoadController");
			if(nameGenerator == null) throw new ArgumentNullException("nameGenerator");

			m_tree = tree;
			m_nameGenerator = nameGenerator;
			m_customLoadController = customLoadController;
			m_contentController = contentController;
			m_contentGenerationContext = new ContentGenerationContext<TIndex, TType, TContent>(m_customLoadController);
		}

		/// <summary>
		/// Copy constructor for Clone. Template, flags and controllers are taken by reference, so
		/// setting ContentArgument on a clone also changes the original's controller. Event
		/// subscribers are not copied.
		/// </summary>
		private TreeView(TreeView<TIndex, TType, TContent, TNodeContent, TNodeOverviewContent> original)
		{
			m_tree = original.m_tree;
			m_template = original.m_template;
			m_showEmptyFolders = original.m_showEmptyFolders;
			m_contentController = original.m_contentController;
			m_customLoadController = original.m_customLoadController;
			m_contentGenerationContext = new ContentGenerationContext<TIndex, TType, TContent>(m_customLoadController);
			m_isInitialized = original.m_isInitialized;
			m_nameGenerator = original.m_nameGenerator;
		}

		private readonly Base.Tree<TIndex, TType, TContent> m_tree;
		private Base.Tree<TIndex, TType, TContent> Tree
		{
			get { return m_tree; }
		}
		private TreeViewTemplate m_template;
		public TreeViewTemplate Template
		{
			get { return m_template; }
		}
		public bool ShowEmptyFolders
		{
			get { return m_showEmptyFolders; }
			set { m_showEmptyFolders = value; }
		}

		public object ContentArgument
		{
			get { return m_contentController.Argument; }
			set { m_contentController.Argument = value; }
		}

		/// <summary>
		/// A null template leaves the view uninitialized, but TemplateChanged is still raised.
		/// </summary>
		public void Initialize(TreeViewTemplate template)
		{
			m_template = template;
			m_isInitialized = m_template != null;
			OnTemplateChanged();
		}

		#region Nodes

		public TreeViewNode<TIndex> GetNode(byte treeLevel)
		{
			Item<TIndex, TType, TContent> treeItem = Tree.GetCurrentByLevel(treeLevel);
			if(treeItem == null)
			{
				// Throws instead of returning null so callers never get a node without a backing
				// item.
				throw new ArgumentException("Can't find tree item for param's tree level", "treeLevel");
			}

			return CreateItemNode(treeItem);
		}

		public TreeViewNode<TIndex> GetNode(SearchLevels<TIndex> objPath)
		{
			Item<TIndex, TType, TContent> treeItem = GetTreeItem(objPath);
			if(treeItem == null)
			{
				throw new ArgumentException("Can't find tree item by param's search path", "objPath");
			}

			return CreateItemNode(treeItem);
		}

		public bool TryGetNode(SearchLevels<TIndex> levels, out TreeViewNode<TIndex> node)
		{
			Item<TIndex, TType, TContent> treeItem = GetTreeItem(levels);
			if(treeItem == null)
			{
				node = null;
				return false;
			}

			node = CreateItemNode(treeItem);
			return true;
		}


		/// <summary>
		/// The node must be non-null, and a template must be set because Template is dereferenced
		/// directly.
		/// </summary>
		public IEnumerable<TreeViewNode<TIndex>> GetItems(TreeViewNode<TIndex> node, bool recurseFolders)
		{
			if(node == null) throw new ArgumentNullException("node");

			if(recurseFolders)
			{
				// A fresh dictionary is made on each call, so duplicates are dropped only within
				// one recursive enumeration.
				Dictionary<SearchLevels<TIndex>, TreeViewNode<TIndex>> nodeDict = new Dictionary<SearchLevels<TIndex>, TreeViewNode<TIndex>>();
				return GetRecurseChildEnumerator(node, nodeDict);
			}

			Item<TIndex, TType, TContent> treeItem = GetTreeItem(node.Levels);
			TemplateItemBase templateItem;
			// If the template has no entry for this type and folder id, the result is an empty
			// sequence, not an exception.
			if(!Template.TryGetItem(GetTypeIndex(node), node.FolderId, out templateItem))
			{
				return NullEnumerable<TreeViewNode<TIndex>>.Instance;
			}
			// A template item's own sorting wins, and otherwise the template's default sorting
			// applies.
			TreeViewNodeDescriptor descriptor = GetDescriptor(templateItem);
			return ms_itemsGeneratorsList[descriptor.Sorting.FoldersPosition].GetItems(this, treeItem, templateItem, descriptor);
		}

		public IEnumerable<TreeViewNode<TIndex>> GetItems(TreeViewNode<TIndex> node, ItemsIndex itemsIndex)
		{
			// The node is not checked here. Because this is an iterator, any failure shows up only
			// when enumeration starts.
			Item<TIndex, TType, TContent> treeItem = GetTreeItem(node.Levels);

			foreach(Item<TIndex, TType, TContent> item in treeItem.Children.GetItems(itemsIndex))
			{
				yield return CreateItemNode(item);
			}
		}

		public IEnumerable<int> GetTypeIndexes(TreeViewNode<TIndex> node, bool recurseFolders)
		{
			TemplateItemBase description;
			// Yields nothing when the template has no entry for the node.
			if(!Template.TryGetItem(GetTypeIndex(node), node.FolderId, out description))
			{
				yield break;
			}
			foreach(ItemsIndex index in GetLowLevelChildIndexes(description, recurseFolders))
			{
				yield return index.Value;
			}
		}

		/// <summary>
		/// Expands the entry's own indexes into their low-level indexes first. Folder contents are
		/// added afterwards only when recurseFolders is set.
		/// </summary>
		private static IEnumerable<ItemsIndex> GetLowLevelChildIndexes(TemplateItemBase description, bool recurseFolders)
		{
			foreach(ItemsIndex index in description.ItemsIndexes)
			{
				foreach(ItemsIndex lowLevelIndex in index.GetLowLevelIndexes())
				{
					yield return lowLevelIndex;
				}
			}

			if(recurseFolders)
			{
				foreach(TemplateFolder folder in description.Folders)
				{
					// Nested folders always recurse with true, so with recurseFolders on, the
					// whole folder subtree is included.
					foreach(ItemsIndex lowLevelIndex in GetLowLevelChildIndexes(folder, true))
					{
						yield return lowLevelIndex;
					}
				}
			}
		}


		public TNodeContent GetContent(TreeViewNode<TIndex> node, TreeViewNode<TIndex> parent)
		{
			// For a folder node the levels are the owning item's levels, so this resolves to the
			// folder's parent item.
			Item<TIndex, TType, TContent> treeItem = GetTreeItem(node.Levels);

			TNodeContent content;
			string name;
			if(node.IsFolder)
			{
				TemplateItemBase folder;
				if(!Template.TryGetItem(GetTypeIndex(node), node.FolderId, out folder))
				{
					// A folder with no template entry gets default content, and no name is set.
					return default(TNodeContent);
				}
				content = m_contentController.GetFolderContent(treeItem, (TemplateFolder)folder, m_contentGenerationContext);
				name = ((TemplateFolder)folder).Name;
			}
			else
			{
				SearchLevels<TIndex> parentLevels = null;
				if(!ReferenceEquals(parent, null))
				{
					parentLevels = parent.Levels;
				}
				// The resolved item may be null here and is passed as is, together with the node's
				// levels and custom load.
				content = m_contentController.GetItemContent(treeItem, node.Levels, parentLevels, node.CustomLoad);

				// When no item is found, a FakeItem is built from the node's levels so the name
				// generator still has something to name.
				treeItem = treeItem ?? new FakeItem<TIndex, TType, TContent>(node.Levels);
				name = m_nameGenerator.GenerateName(treeItem);
			}

			// The same name source used for sort keys is stamped onto the content.
			ViewNodeContent.SetNodeName(content, name);

			return content;
		}

		public TNodeOverviewContent GetOverviewContent(TreeViewNode<TIndex> node)
		{
			Item<TIndex, TType, TContent> treeItem = null;
			// Fake nodes skip the lookup and fall through to the default result. This uses
			// FindObjectInTree directly, so the root shortcut in GetTreeItem does not apply.
			if(!node.IsFake)
			{
				treeItem = Tree.FindObjectInTree(node.Levels);
			}

			if(treeItem == null)
			{
				return default(TNodeOverviewContent);
			}
			if(node.IsFolder)
			{
				TemplateItemBase folder;
				if(!Template.TryGetItem(GetTypeIndex(node), node.FolderId, out folder))
				{
					return default(TNodeOverviewContent);
				}
				return m_contentController.GetFolderOverviewContent(treeItem, (TemplateFolder)folder, m_contentGenerationContext);
			}
			return m_contentController.GetItemOverviewContent(treeItem);
		}
		#endregion

		#region Clone

		public ITreeView<TIndex, TNodeContent, TNodeOverviewContent> Clone()
		{
			return new TreeView<TIndex, TType, TContent, TNodeContent, TNodeOverviewContent>(this);
		}
		#endregion

		#region Help stuff

		private TreeViewNodeDescriptor GetDescriptor(TemplateItemBase templateItem)
		{
			// Returns a descriptor built from the template item's own sorting when it has any, and
			// from the template default otherwise.
			return new TreeViewNodeDescriptor(templateItem.HasSorting ? templateItem.Sorting : m_template.DefaultSettings.Sorting);
		}


		private TreeViewNode<TIndex> CreateItemNode(Item<TIndex, TType, TContent> treeItem)
		{
			return CreateItemNode(treeItem, 0);
		}

		private TreeViewNode<TIndex> CreateItemNode(Item<TIndex, TType, TContent> treeItem, byte load)
		{
			TemplateItemBase templateItem;
			TreeViewNodeFlags flags = TreeViewNodeFlags.None;
			// Folder id -1 selects the type's own template entry, not a folder. Item nodes below
			// are built with that same -1.
			if(Template.TryGetItem(treeItem.Type.Index, -1, out templateItem))
			{
				// With no template entry for the type, the node never gets the HasChildren flag.
				if(HasChildren(treeItem, templateItem))
				{
					flags |= TreeViewNodeFlags.HasChildren;
				}
			}

			if(treeItem is FakeItem<TIndex, TType, TContent>)
			{
				flags |= TreeViewNodeFlags.Fake;
			}

			// Item nodes carry the load they came from. Ordinary children get 0 through the
			// overload above.
			return new TreeViewNode<TIndex>(treeItem.GetSearchLevels(), -1, flags, load);
		}

		private static TreeViewNode<TIndex> CreateFolderNode(Item<TIndex, TType, TContent> parentTreeItem, TemplateFolder folder, bool hasChildren)
		{
			TreeViewNodeFlags flags = TreeViewNodeFlags.None;
			if(hasChildren)
			{
				flags |= TreeViewNodeFlags.HasChildren;
			}
			// A folder node reuses its parent item's search levels and adds the template folder
			// id, which is how later lookups find the owning item.
			return new TreeViewNode<TIndex>(parentTreeItem.GetSearchLevels(), folder.Id, flags);
		}

		/// <summary>
		/// Returns true at the first child found. It checks direct indexes first, then custom
		/// loads, then nested folders recursively.
		/// </summary>
		private bool HasChildren(Item<TIndex, TType, TContent> treeItem, TemplateItemBase templateItemBase)
		{
			foreach(ItemsIndex index in templateItemBase.ItemsIndexes)
			{
				if(treeItem.Children.HasSpecifiedItems(index))
				{
					return true;
				}
			}
			foreach(int load in templateItemBase.CustomLoads)
			{
				byte loadType = (byte)load;
				if(m_customLoadController.HasItems(treeItem, loadType))
				{
					return true;
				}
			}

			foreach(TemplateFolder folder in templateItemBase.Folders)
			{
				if(HasChildren(treeItem, folder))
				{
					return true;
				}
			}
			return false;
		}

		private bool AllowChildren(TemplateItemBase templateItemBase)
		{
			// Any custom load counts as allowed, without checking whether it yields anything.
			if(templateItemBase.CustomLoads.Count > 0) return true;
			foreach(ItemsIndex index in templateItemBase.ItemsIndexes)
			{
				if(AllowIndex(index))
				{
					return true;
				}
			}

			// Otherwise a folder is allowed if any index passes AllowIndex, or if any nested
			// folder is allowed recursively.
			foreach(TemplateFolder folder in templateItemBase.Folders)
			{
				if(AllowChildren(folder))
				{
					return true;
				}
			}
			return false;
		}

		private Item<TIndex, TType, TContent> GetTreeItem(SearchLevels<TIndex> objPath)
		{
			// A null path and a path starting at tree level 1 both resolve to the tree root
			// itself.
			if(ReferenceEquals(objPath, null))
				return Tree;
			if(objPath.BeginTreeLevel == 1)
				return Tree;
			// This can return null when the path is not found. Public callers either check for
			// that or pass the result on.
			return Tree.FindObjectInTree(objPath);
		}

		#endregion

		#region Help recurse child getter

		private IEnumerable<TreeViewNode<TIndex>> GetRecurseChildEnumerator(TreeViewNode<TIndex> rootNode, Dictionary<SearchLevels<TIndex>, TreeViewNode<TIndex>> nodeDict)
		{
			foreach(TreeViewNode<TIndex> node in GetItems(rootNode, false))
			{
				// Fake nodes are skipped entirely, and their subtrees are never visited.
				if(node.IsFake) continue;

				// Only folder nodes are descended into, sharing the same dictionary. Item nodes
				// are yielded but their own children are not expanded.
				if(node.IsFolder)
				{
					foreach(TreeViewNode<TIndex> childNode in GetRecurseChildEnumerator(node, nodeDict))
					{
						yield return childNode;
					}
					continue;
				}

				// An item reachable through more than one folder is yielded once, keyed by its
				// Levels.
				if(!nodeDict.ContainsKey(node.Levels))
				{
					nodeDict.Add(node.Levels, node);

					yield return node;
				}
			}
		}

		#endregion

		#region Properties

		private bool m_isInitialized;
		/// <summary>
		/// True only after Initialize was given a non-null template. Clones copy this flag as it
		/// stands.
		/// </summary>
		public bool IsInitialized
		{
			get { return m_isInitialized; }
		}

		private readonly NodeNameGenerator<TIndex, TType, TContent> m_nameGenerator;

		#endregion
	}
}
