/*
 * Keeps a tree of items rooted at itself and remembers one current item per level in a byte-keyed
 * dictionary. A search starts from the current item one level above its first level and passes the
 * rest to that item's children, so deeper searches and enumerations need current items set with
 * SetCurrent first. New items are attached through Item.Create with the tree's comparer. A type
 * change updates the parent's children collection before the item itself.
 */
using System;
using System.Collections.Generic;
using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.Interfaces.Tree;
using Quest.Schema.Common.Interfaces.Tree.Search;
using Quest.Schema.Common.Interfaces.Tree.Search.MultiIndexes;
using Quest.Schema.Common.Interfaces.Types;
using Quest.Shared.Collections;

namespace Quest.Schema.Common.Tree.Base
{
	/// <typeparam name="TIndex">The type of the index.</typeparam>
	/// <typeparam name="TType">The type of the type.</typeparam>
	/// <typeparam name="TContent">The type of the content.</typeparam>
	public class Tree<TIndex, TType, TContent> : ItemWithChildren<TIndex, TType, TContent>
		where TIndex : IEquatable<TIndex>
		where TType : ITreeType
		where TContent : ItemContent<TIndex>
	{
		/// <summary>
		/// Creates the tree (the item of level 1) with the given root type.
		/// </summary>
		public Tree(TType type, CollectionComparer<TIndex> comparer)
			: base(default(TIndex), type, null, comparer, default(TContent))
		{
			// Registers the tree as the current item of level 1, so searches whose BeginTreeLevel
			// is 2 start from the root without extra setup.
			SetCurrent(this);
		}

		#region Public Methods

		#region Add Item of the Tree

		/// <summary>
		/// The parent is found through the current-item search, so the result depends on which
		/// items are current when this is called.
		/// </summary>
		public Item<TIndex, TType, TContent> Add(TIndex index, TType type, SearchLevels<TIndex> parentLevels, TContent content)
		{
			Item<TIndex, TType, TContent> parentItem = FindObjectInTree(parentLevels);

			return Add(index, type, parentItem, content);
		}

		public Item<TIndex, TType, TContent> Add(TIndex index, TType type, Item<TIndex, TType, TContent> parent, TContent content)
		{
			return Item<TIndex, TType, TContent>.Create(index, type, parent, content, Comparer);
		}

		#endregion

		public Item<TIndex, TType, TContent> GetCurrentByLevel(byte level)
		{
			Item<TIndex, TType, TContent> item;
			// When no item is current for the level, TryGetValue leaves item null, and null is
			// returned.
			m_dictCurrent.TryGetValue(level, out item);
			return item;
		}

		public void SetCurrent(Item<TIndex, TType, TContent> item)
		{
			// Replaces any item already current at that level; entries for other levels stay as
			// they were.
			m_dictCurrent[item.Level] = item;
		}

		public bool CheckCurrentForTreeLevel(byte treeLevel)
		{
			return m_dictCurrent.ContainsKey(treeLevel);
		}

		public void ClearCurrentForLevel(byte level)
		{
			m_dictCurrent.Remove(level);
		}

		/// <summary>
		/// Changes the type of the item; returns the children removed because the new type does not support their group.
		/// </summary>
		public IList<Item<TIndex, TType, TContent>> ChangeType(Item<TIndex, TType, TContent> item, TType newType)
		{
			// Validation runs first, so a rejected type leaves both the parent's children
			// collection and the item untouched; the item's Parent is dereferenced and must not be
			// null.
			item.CheckChangeType(newType);
			item.Parent.Children.ChangeTypeExtension(item, newType);
			return item.ChangeType(newType);
		}

		#region FindObjectInTree

		public Item<TIndex, TType, TContent> FindObjectInTree(SearchLevels<TIndex> levels)
		{
			return FindObjectInTree(levels, delegate(Item<TIndex, TType, TContent> item, SearchLevels<TIndex> typeLevels)
																			{
																				// The delegate ignores its second argument and uses
																				// the captured levels, which is the same object, so
																				// the three overloads differ only in which FindItem
																				// overload they reach.
																				return item.Children.FindItem(levels);
																			});
		}

		public Item<TIndex, TType, TContent> FindObjectInTree(SearchMultiTypeLevels<MultiIndex<TIndex>> levels)
		{
			return FindObjectInTree(levels, delegate(Item<TIndex, TType, TContent> item, SearchMultiTypeLevels<MultiIndex<TIndex>> typeLevels)
																			{
																				return item.Children.FindItem(levels);
																			});
		}

		public Item<TIndex, TType, TContent> FindObjectInTree(SearchMultiTypeLevels<TIndex> levels)
		{
			return FindObjectInTree(levels, delegate(Item<TIndex, TType, TContent> item, SearchMultiTypeLevels<TIndex> typeLevels)
																			{
																				return item.Children.FindItem(levels);
																			});
		}


		private Item<TIndex, TType, TContent> FindObjectInTree<TLevels>(TLevels levels,
			Func<Item<TIndex, TType, TContent>, TLevels, Item<TIndex, TType, TContent>> method)
			where TLevels : SearchLevelsBase
		{
			if (levels == null)
			{
				throw new ArgumentNullException("levels");
			}

			Item<TIndex, TType, TContent> item;

			// The start point is the current item of the level just above BeginTreeLevel; for
			// example, BeginTreeLevel 3 looks up the current item of level 2. With no such item
			// the search yields null instead of throwing.
			if (!m_dictCurrent.TryGetValue((byte)(levels.BeginTreeLevel - 1), out item))
			{
				return null;
			}

			// Empty levels mean the start item itself is the answer.
			if (levels.Count == 0)
			{
				return item;
			}

			return method(item, levels);
		}

		#endregion

		#region GetAllItems

		public IEnumerable<Item<TIndex, TType, TContent>> GetAllItems(byte level, IList<ItemsIndex> indexes)
		{
			// Enumeration also starts from the current item of the given level; with none, a
			// shared empty sequence is returned instead of null.
			Item<TIndex, TType, TContent> item = GetCurrentByLevel(level);

			if (item == null)
			{
				return NullEnumerable<Item<TIndex, TType, TContent>>.Instance;
			}

			return TreeItemHelper.GetAllItems(item, indexes);
		}

		#endregion

		#endregion

		#region ItemWithChildren<TIndex,TType,TContent> Members

		/// <summary>
		/// Only the Tree can exist without the Parent.
		/// </summary>
		protected override void AddToParent(Item<TIndex, TType, TContent> parent)
		{
		}

		#endregion

		#region Overrides

		public override byte Level
		{
			// Fixed at 1, so SetCurrent in the constructor stores the tree under key 1.
			get { return 1; }
		}

		public override SearchLevels<TIndex> GetSearchLevels()
		{
			// A new instance is built on each call, and both search-level methods return equal
			// values for the root.
			return new SearchLevels<TIndex>(1, (byte)2);
		}

		public override SearchLevels<TIndex> GetStrongTypeSearchLevels()
		{
			return new SearchLevels<TIndex>(1, (byte)2);
		}

		#endregion

		#region Fields

		/// <summary>
		/// Holds at most one current item per level; ClearCurrentForLevel(1) can remove even the
		/// tree's own entry.
		/// </summary>
		private readonly IDictionary<Byte, Item<TIndex, TType, TContent>> m_dictCurrent = new Dictionary<byte, Item<TIndex, TType, TContent>>();

		#endregion
	}
}
