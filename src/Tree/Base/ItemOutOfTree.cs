/*
 * A tree item that stands outside any tree. It is built with a default index, type and content and
 * a null parent. Its level comes from the caller. Its children go into a
 * GroupsCollectionOutOfTree, and its AddToParent override does nothing.
 */
#region using decl

using Quest.Schema.Common.Interfaces.Tree;
using Quest.Schema.Common.Tree.Base.Collections;

#endregion

namespace Quest.Schema.Common.Tree.Base
{
    public sealed class ItemOutOfTree<TIndex, TType, TContent> : ItemWithChildren<TIndex, TType, TContent>
        where TIndex : System.IEquatable<TIndex>
        where TType : Interfaces.Types.ITreeType
        where TContent : ItemContent<TIndex>
    {
        #region construction

        /// <summary>
        /// The level is taken as given and returned unchanged by Level, independent of any parent.
        /// </summary>
        public ItemOutOfTree(byte level, CollectionComparer<TIndex> comparer)
            : base(default(TIndex), default(TType), null, comparer, default(TContent))
        {
            m_level = level;
        }

        #endregion
        #region private fields declaration

        private readonly byte m_level;

        #endregion
        #region overrides

        public override byte Level
        {
            get { return m_level; }
        }

        /// <summary>
        /// The type argument is ignored; every call creates a new out-of-tree group collection
        /// bound to this item and the given comparer.
        /// </summary>
        public override GroupsCollection<TIndex, TType, TContent> GetChildrenCollection(TType type, CollectionComparer<TIndex> comparer)
        {
            return new GroupsCollectionOutOfTree<TIndex, TType, TContent>(this, comparer);
        }

        /// <summary>
        /// Intentionally empty, so attaching to a parent leaves that parent untouched.
        /// </summary>
        protected override void AddToParent(Item<TIndex, TType, TContent> parent)
        {

        }

        #endregion


    }
}
