/*
 * Groups collection for an item held outside the tree: it keeps the base construction but
 * overrides WorkWithGroups with an empty body, so group work passed to it has no effect here.
 */
using System;
using System.Collections.Generic;
using Quest.Schema.Common.Interfaces.Tree;
using Quest.Schema.Common.Interfaces.Tree.Groups;
using Quest.Schema.Common.Interfaces.Types;

namespace Quest.Schema.Common.Tree.Base.Collections
{
    internal sealed class GroupsCollectionOutOfTree<TIndex, TType, TContent>: GroupsCollection<TIndex,TType,TContent>
        where TIndex : IEquatable<TIndex>
        where TType : ITreeType
        where TContent : ItemContent<TIndex>
    {
		public GroupsCollectionOutOfTree(Item<TIndex,TType,TContent> ownerItem, CollectionComparer<TIndex> comparer)
			:base(ownerItem, comparer)
		{
		}

		protected override void WorkWithGroups(List<GroupInfo> groups, ActionContext actionContext)
		{
		}
    }
}
