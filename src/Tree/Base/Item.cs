/*
 * Tree node that carries an index, a type, a parent link and shared content, and builds search
 * paths from the root down to itself. Create picks ItemWithChildren when the type reports children
 * and a plain leaf otherwise. The leaf constructor registers the node in its parent's Children at
 * once. Leaves report an empty children collection, no aliases and themselves as RealItem, and
 * subclasses override these virtual members. Removal and type changes keep the parent link and the
 * has-children shape consistent.
 */
using System;
using System.Diagnostics;
using Quest.Schema.Common.Interfaces.Tree;
using Quest.Schema.Common.Interfaces.Tree.Search;
using Quest.Schema.Common.Interfaces.Tree.Search.MultiIndexes;
using Quest.Shared;
using Quest.Shared.Collections;

namespace Quest.Schema.Common.Tree.Base
{
    public class Item<TIndex, TType, TContent> : ITreeItem<TIndex>, IObject<TIndex>
        where TIndex : IEquatable<TIndex>
        where TType :  Interfaces.Types.ITreeType
        where TContent: ItemContent<TIndex>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly TIndex m_index;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private TType m_type;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Item<TIndex, TType, TContent> m_parent;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly TContent m_content;

        /// <summary>
        /// The comparer is forwarded only to ItemWithChildren; a leaf ignores it, and its Comparer
        /// reports CollectionComparer.Default.
        /// </summary>
        public static Item<TIndex, TType, TContent> Create(TIndex index, TType type,
            Item<TIndex, TType, TContent> parent, TContent content, CollectionComparer<TIndex> comparer = null)
        {
            if (type.HasChildren)
            {
                return new ItemWithChildren<TIndex, TType, TContent>(index, type, parent, comparer, content);
            }

            return new Item<TIndex, TType, TContent>(index, type ,parent, content);
        }


        /// <summary>
        /// Constructor for nodes that have a parent; AddToParent runs last, after the fields are
        /// set, and throws on a null parent. This constructor does not assign m_parent itself; in
        /// this class that field is written only by SetParent and Remove.
        /// </summary>
        internal Item(TIndex index, TType type, Item<TIndex, TType, TContent> parent, TContent content)
        {
            m_index = index;
            m_type = type;
            m_content = content;

            AddToParent(parent);
        }

        /// <summary>
        /// Parentless constructor with no content; group types are refused unless allowGroupItem is
        /// true.
        /// </summary>
        internal Item(TIndex index, TType type, bool allowGroupItem)
        {
            if (!allowGroupItem && type.IsGroup)
            {
                throw new ArgumentException("Group type can't be the type of an item", "type");
            }

            m_index = index;
            m_type = type;
        }

        //contracts
        public TContent Content
        {
            [DebuggerStepThrough]
            get { return m_content; }
        }

        public virtual CollectionComparer<TIndex> Comparer
        {
            get { return CollectionComparer<TIndex>.Default; }
        }

        public TIndex Index
        {
            [DebuggerStepThrough]
            get { return m_index; }
        }

        public TType Type
        {
            [DebuggerStepThrough]
            get { return m_type; }
        }

        public Item<TIndex, TType, TContent> Parent
        {
            [DebuggerStepThrough]
            get { return m_parent; }
        }

        public virtual Collections.GroupsCollection<TIndex, TType, TContent> Children
        {
            [DebuggerStepThrough]
            get { return Collections.GroupsCollection<TIndex,TType,TContent>.Empty; }
        }

        public virtual bool HasChildren
        {
            [DebuggerStepThrough]
            get { return false; }
        }

        public virtual byte Level
        {
            // Recomputed recursively up the parent chain on every read; for example, a child of a
            // level-0 root reports 1.
            [DebuggerStepThrough]
            get { return (byte)(Parent.Level + 1); }
        }

        public virtual System.Collections.Generic.IList<Item<TIndex, TType, TContent>> Aliases
        {
            [DebuggerStepThrough]
            get { return NullList<Item<TIndex, TType, TContent>>.Instance; }
        }

        internal virtual Item<TIndex, TType, TContent> RealItem
        {
            [DebuggerStepThrough]
            get { return this; }
        }

        internal virtual bool IsNotAlias
        {
            [DebuggerStepThrough]
            get { return true; }
        }

        /// <summary>
        /// Detaches from the parent's Children first and then clears m_parent, so a second call
        /// throws.
        /// </summary>
        public virtual void Remove()
        {
            if (ReferenceEquals(m_parent, null))
            {
                throw new Exception("Try remove already removed item!");
            }

            m_parent.Children.Remove(this);
            m_parent = null;
        }

        public virtual bool CheckExistChildName(TIndex index, int objectType)
        {
            return false;
        }

        /// <summary>
        /// Recursion stops at the parentless root, which fixes BeginTreeLevel as its Level plus
        /// one. Each item below the root copies its parent's levels in order and appends its own
        /// (index, type index) pair, so the path runs root-side first.
        /// </summary>
        public virtual SearchLevels<TIndex> GetSearchLevels()
        {
            if (ReferenceEquals(m_parent, null))
            {
                return new SearchLevels<TIndex>(1, (byte)(Level + 1));
            }

            SearchLevels<TIndex> parentLevels = m_parent.GetSearchLevels();
            var levels = new SearchLevels<TIndex>(parentLevels.Count + 1, parentLevels.BeginTreeLevel);
            foreach (var level in parentLevels)
            {
                levels.Add(level);
            }
            levels.Add(new SearchLevel<TIndex>(m_index, m_type.Index));
            return levels;
        }

        public virtual SearchLevels<TIndex> GetStrongTypeSearchLevels()
        {
            return GetSearchLevels().ToStrongTyped();
        }

        public virtual SearchMultiTypeLevels<MultiIndex<TIndex>> GetMultiIndexSearchLevels()
        {
            // Walks up to the root, collecting every non-root item and inserting each one at the
            // front so the path runs root-side first. The loop leaves item pointing at the root,
            // whose Level plus one becomes the begin level, as in GetSearchLevels.
            var path = new System.Collections.Generic.List<Item<TIndex, TType, TContent>>();
            Item<TIndex, TType, TContent> item = this;
            for (; !ReferenceEquals(item.Parent, null); item = item.Parent)
            {
                path.Insert(0, item);
            }

            var levels = new SearchMultiTypeLevels<MultiIndex<TIndex>>(path.Count, (byte)(item.Level + 1));
            foreach (var pathItem in path)
            {
                levels.AddSearchLevel(new SearchMultiTypeLevel<MultiIndex<TIndex>>(pathItem.MultiIndex, new[] { pathItem.Type.Index }));
            }
            return levels;
        }

        //contracts end
        internal virtual MultiIndex<TIndex> MultiIndex
        {
            get { return new MultiIndex<TIndex>(m_index); }
        }

        /// <summary>
        /// Null is refused, and an item that already has a parent keeps it; the call only fills an
        /// empty parent link.
        /// </summary>
        internal void SetParent(Item<TIndex,TType,TContent> parent)
        {
            if (ReferenceEquals(parent, null))
            {
                throw new ArgumentNullException("parent");
            }

            if (ReferenceEquals(m_parent, null))
            {
                m_parent = parent;
            }
        }

        /// <summary>
        /// After CheckChangeType passes, the type is swapped and the shared empty NullList is
        /// returned.
        /// </summary>
        internal virtual System.Collections.Generic.IList<Item<TIndex, TType, TContent>> ChangeType(TType type)
        {
            CheckChangeType(type);

            m_type = type;

            return NullList<Item<TIndex, TType, TContent>>.Instance;
        }

        internal void CheckChangeType(TType type)
        {
            // A change that would turn a leaf into a node with children, or the reverse, throws,
            // because Create chose the object's class from HasChildren.
            if (m_type.HasChildren != type.HasChildren)
            {
                throw new NotSupportedException("Not supported change type of item");
            }
        }

        /// <summary>
        /// Runs from the base constructor before any derived constructor body, so an override sees
        /// only the fields set so far.
        /// </summary>
        protected virtual void AddToParent(Item<TIndex, TType, TContent> parent)
        {
            if (ReferenceEquals(parent, null))
            {
                throw new ArgumentNullException("parent");
            }

            parent.Children.Add(this);
        }

        //explicit interfaces
        ItemContent<TIndex> ITreeItem<TIndex>.Content
        {
            get { return Content; }
        }

        ITreeItem<TIndex> ITreeItem<TIndex>.Parent
        {
            get { return Parent; }
        }

        System.Collections.Generic.IEnumerable<ITreeItem<TIndex>> ITreeItem<TIndex>.Aliases
        {
            get { return Aliases; }
        }

        ITreeItemChildren<TIndex> ITreeItem<TIndex>.Children
        {
            get { return Children; }
        }

        //explicit interfaces end

        public override string ToString()
        {
            return string.Format("Index:{0} Type:{1}", Index, Type);
        }
    }
}
