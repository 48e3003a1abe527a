/*
 * A tree item that owns a grouped collection of child items and keeps it consistent with the
 * item's type. The comparer for child indexes flows down the tree: a new children collection takes
 * the given comparer, else the parent's children comparer, else the default. When the type
 * changes, children whose group the new type no longer supports are removed and handed back to the
 * caller.
 */
using System;
using System.Collections.Generic;
using Quest.Schema.Common.Interfaces.Tree;
using Quest.Schema.Common.Interfaces.Types;
using Quest.Schema.Common.Tree.Base.Collections;
using Quest.Shared.Collections;

namespace Quest.Schema.Common.Tree.Base
{
  public class ItemWithChildren<TIndex, TType, TContent> : Item<TIndex, TType, TContent>
    where TIndex : IEquatable<TIndex>
    where TType : ITreeType
     where TContent : ItemContent<TIndex>
  {
    #region Constructors

    /// <summary>
    /// Starts with the shared Empty collection instead of allocating one. ChangeType recognises
    /// this sentinel by reference and only then creates a real collection.
    /// </summary>
    internal ItemWithChildren(TIndex index, TType type, bool allowGroupItem = false)
      : base(index, type, allowGroupItem)
    {
      m_children = GroupsCollection<TIndex, TType, TContent>.Empty;
    }

    public ItemWithChildren(TIndex index, TType type, Item<TIndex, TType, TContent> parent,
      CollectionComparer<TIndex> comparer, TContent content)
      : base(index, type, parent, content)
    {
      m_children = GetChildrenCollection(type, comparer);
    }

    #endregion

    #region Overrides of Item<TIndex,TType,TContent>

    public override CollectionComparer<TIndex> Comparer
    {
      get
      {
        // The lookup tries the item's own children comparer first, then the parent's Comparer, and
        // falls back to the default. For a parent of this class, its Comparer repeats the same
        // lookup one level up.
        if (!ReferenceEquals(Children, null) && !ReferenceEquals(Children.Comparer, null))
          return Children.Comparer;
        if (!ReferenceEquals(Parent, null))
          return Parent.Comparer;
        if (!ReferenceEquals(Parent, null) && !ReferenceEquals(Parent.Children, null) &&
            !ReferenceEquals(Parent.Children.Comparer, null))
          return Parent.Children.Comparer;
        return CollectionComparer<TIndex>.Default;
      }
    }

    #endregion

    #region Additional members

    /// <summary>
    /// Gets children collection.
    /// </summary>
    public override GroupsCollection<TIndex, TType, TContent> Children { [System.Diagnostics.DebuggerStepThrough] get { return m_children; } }

    /// <summary>
    /// Gets is item has children.
    /// </summary>
    public override bool HasChildren { [System.Diagnostics.DebuggerStepThrough] get { return !(m_children.Count == 0); } }

    /// <summary>
    /// Gets is item exists child item with given index.
    /// </summary>
    /// <param name="index">Child item index.</param>
    /// <param name="objectType">Child item type.</param>
    /// <returns>True - if child item with such index exists as child item</returns>
    public override bool CheckExistChildName(TIndex index, int objectType)
    {
      return m_children.CheckIndexExists(index, objectType);
    }

    #endregion

    #region Type changing

    internal override IList<Item<TIndex, TType, TContent>> ChangeType(TType type)
    {
      // No real children collection exists yet, so nothing needs to be removed. The type changes,
      // a collection is created with the inherited comparer, and an empty list is returned.
      if (ReferenceEquals(m_children, GroupsCollection<TIndex, TType, TContent>.Empty))
      {
        base.ChangeType(type);
        m_children = GetChildrenCollection(Type, null);
        return NullList<Item<TIndex, TType, TContent>>.Instance;
      }
      var wrongGroups = new List<short>();
      // A group counts as wrong when the new type's SupportedGroups lacks its index. For groups
      // {1, 2} and supported groups {1}, only group 2 is removed.
      foreach (short groupIndex in m_children.CollectionGroups)
      {
        if (!type.SupportedGroups.Contains(groupIndex))
        {
          wrongGroups.Add(groupIndex);
        }
      }
      if (wrongGroups.Count == 0)
        return base.ChangeType(type);

      // Items from all wrong groups are gathered into a separate list first, so each removal
      // happens only after every group has been read.
      var allItems = new List<Item<TIndex, TType, TContent>>();
      foreach (var wrGroup in wrongGroups)
      {
        var childrenCollection = m_children.GetGroupCollection(wrGroup);
        allItems.AddRange(childrenCollection.GetItems());
      }
      foreach (var itm in allItems)
      {
        itm.Remove();
      }
      // Group collections emptied by the removals are dropped before the type changes, and the
      // removed items are returned to the caller.
      m_children.RemoveEmptyCollections();
      base.ChangeType(type);
      return allItems;

    }

    /// <summary>
    /// Gets base collection for generating childrens.
    /// </summary>
    /// <param name="type">Type of items.</param>
    /// <param name="comparer">Comparer of collections</param>
    /// <returns>Collection with defined index types.</returns>
    public virtual GroupsCollection<TIndex, TType, TContent> GetChildrenCollection(TType type,
      CollectionComparer<TIndex> comparer)
    {
      // A null comparer is inherited from the parent's children collection, or is the default for
      // a root item.
      CollectionComparer<TIndex> compToUse = comparer;
      if (ReferenceEquals(compToUse, null))
        compToUse = ReferenceEquals(Parent, null) ? CollectionComparer<TIndex>.Default : Parent.Children.Comparer;
      return new GroupsCollection<TIndex, TType, TContent>(this, compToUse);
    }
    #endregion

    /// <summary>
    /// Overrides for debug.
    /// </summary>
    public override string ToString()
    {
      return string.Format("Index:{0} Type:{1}", Index, Type);
    }

    #region Data

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private GroupsCollection<TIndex, TType, TContent> m_children;

    #endregion
  }
}
