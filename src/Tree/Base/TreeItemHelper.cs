/*
 * Walks down a tree of items using one ItemsIndex selector per level and returns the items matched
 * at the last level. The public method starts the walk at the top level. The private method
 * recurses through every child chosen at each level. Results are produced lazily, so nothing is
 * read until the sequence is enumerated.
 */
using System;
using System.Collections.Generic;
using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.Interfaces.Tree;
using Quest.Schema.Common.Interfaces.Types;

namespace Quest.Schema.Common.Tree.Base
{
	public static class TreeItemHelper
	{
		/// <summary>
		/// Expects at least one selector; an empty list still reads indexes[0].
		/// </summary>
		public static IEnumerable<Item<TIndex, TType, TContent>> GetAllItems<TIndex, TType, TContent>(Item<TIndex, TType, TContent> parent, IList<ItemsIndex> indexes)
			where TIndex : IEquatable<TIndex>
			where TType : ITreeType
			where TContent : ItemContent<TIndex>
		{
			return GetAllItems(parent, 0, indexes);
		}

		private static IEnumerable<Item<TIndex, TType, TContent>> GetAllItems<TIndex, TType, TContent>(Item<TIndex, TType, TContent> parent, int index, IList<ItemsIndex> indexes)
			where TIndex : IEquatable<TIndex>
			where TType : ITreeType
			where TContent : ItemContent<TIndex>
		{
			// With three selectors, levels 0 and 1 recurse and level 2 yields its matches.
			if ( index < indexes.Count - 1 )
			{
				int level = index + 1;
				foreach ( Item<TIndex, TType, TContent> curParent in parent.Children.GetItems(indexes[index]) )
				{
					foreach ( Item<TIndex, TType, TContent> current in GetAllItems(curParent, level, indexes) )
					{
						yield return current;
					}
				}
			}
			else
			{
				// Last selector: its matches under this parent are the results, not further
				// parents.
				foreach ( Item<TIndex, TType, TContent> child in parent.Children.GetItems(indexes[index]) )
				{
					yield return child;
				}
			}
		}
	}
}
