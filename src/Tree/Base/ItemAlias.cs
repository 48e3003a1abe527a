/*
 * Alias item that has its own index but shares its owner's content and, by default, the owner's
 * type and parent. It is added to the parent like any other item, and it reports the owner as
 * RealItem and false for IsNotAlias.
 */
using System.Diagnostics;

namespace Quest.Schema.Common.Tree.Base
{
    public sealed class ItemAlias<TIndex, TType, TContent> : Item<TIndex, TType, TContent>
        where TIndex : System.IEquatable<TIndex>
        where TType : Interfaces.Types.ITreeType
        where TContent : Interfaces.Tree.ItemContent<TIndex>
    {
        private readonly Item<TIndex, TType, TContent> m_owner;

        /// <summary>
        /// Delegates to the full constructor, which already sets m_owner, so the assignment below
        /// stores the same owner again.
        /// </summary>
        public ItemAlias(TIndex index, Item<TIndex, TType, TContent> owner)
            : this(index, owner, owner.Type, owner.Parent)
        {
            m_owner = owner;
        }

        public ItemAlias(TIndex index, Item<TIndex, TType, TContent> owner, TType type, Item<TIndex, TType, TContent> parent)
            : base(index, type, parent, owner.Content)
        {
            m_owner = owner;
        }

        internal override Item<TIndex, TType, TContent> RealItem
        {
            [DebuggerStepThrough]
            get { return m_owner; }
        }
        
        internal override bool IsNotAlias
        {
            [DebuggerStepThrough]
            get { return false; }
        }
    }
}
