/*
 * Describes an item type as a node of the tree by adding supported groups and custom view loads to
 * the generic item type whose main type is a tree main type. Tree-group data such as group
 * indexes, group types and tree groups is read straight from MainType, and the group flag from
 * Info. Whether the node has children is derived from the supported groups. Both collections start
 * empty and are replaced through internal members, and a nested debug view exposes the main values
 * in the debugger.
 */
namespace Quest.Schema.Common.Types.Model
{
  using Actions.Declarations.Base.Concrete;
  using Quest.Schema.Common.Interfaces.Tree.Groups;
  using Quest.Schema.Common.Interfaces.Types;
  using Quest.Schema.Common.Interfaces.Viewer.Template.Editor;
  using Properties.BaseForModelAndActions;
  using Quest.Shared;
  using Quest.Shared.Collections;
  using System;
  using System.Collections.Generic;
  using System.Diagnostics;
  using WithItemTypes;

  [DebuggerTypeProxy(typeof(ItemType.DebugView))]
  public class ItemType : ItemType<ITreeMainType>, ITreeType
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private SupportedGroupCollection m_supportedGroups;
    private IList<ViewSupportedLoad> m_customLoads;

    /// <summary>
    /// Starting from empty collections instead of null lets HasChildren and CustomLoads be read
    /// before anything is assigned.
    /// </summary>
    public ItemType()
    {
      m_supportedGroups = SupportedGroupCollection.Empty;
      m_customLoads = NullList<ViewSupportedLoad>.Instance;
    }

    #region ITreeType Members
    public IList<GroupInfo> TreeGroups
    {
      [DebuggerStepThrough]
      get
      {
        return MainType.TreeGroups;
      }
    }

    public SupportedGroupCollection SupportedGroups
    {
      [DebuggerStepThrough]
      get
      {
        return m_supportedGroups;
      }
      [DebuggerStepThrough]
      internal set
      {
        m_supportedGroups = value;
      }
    }

    public IList<ViewSupportedLoad> CustomLoads
    {
      get
      {
        return m_customLoads;
      }
    }

    /// <summary>
    /// Passing null resets the loads to the shared empty list rather than storing null.
    /// </summary>
    internal void SetCustomLoads(IList<ViewSupportedLoad> loads)
    {
      m_customLoads = loads ?? NullList<ViewSupportedLoad>.Instance;
    }

    /// <summary>
    /// Becomes true as soon as at least one supported group exists. With the initial empty
    /// collection it is false.
    /// </summary>
    public Boolean HasChildren
    {
      [DebuggerStepThrough]
      get
      {
        return m_supportedGroups.Count != 0;
      }
    }

    Boolean ITreeGroupsType.IsGroup
    {
      [DebuggerStepThrough]
      get
      {
        return Info.IsGroup;
      }
    }

    Int32[] ITreeGroupsType.GroupIndexes
    {
      [DebuggerStepThrough]
      get
      {
        return MainType.GroupIndexes;
      }
    }

    IList<ITreeGroupsType> ITreeGroupsType.GroupTypes
    {
      [DebuggerStepThrough]
      get
      {
        return MainType.GroupTypes;
      }
    }

    /// <summary>
    /// The cast throws InvalidCastException when the set this type belongs to is not an ITreeSet.
    /// </summary>
    ITreeSet ITreeGroupsType.Set
    {
      [DebuggerStepThrough]
      get
      {
        return (ITreeSet)Set;
      }
    }

    #endregion

    #region Nested type: DebugView
    protected sealed class DebugView
    {
      private readonly ItemType m_obj;

      public DebugView(ItemType obj)
      {
        m_obj = obj;
      }

      public TypeInfo Info
      {
        [DebuggerStepThrough]
        get
        {
          return m_obj.Info;
        }
      }

      public ITypeSet Set
      {
        [DebuggerStepThrough]
        get
        {
          return m_obj.Set;
        }
      }

      public ITreeMainType MainType
      {
        [DebuggerStepThrough]
        get
        {
          return m_obj.MainType;
        }
      }

      public SupportedGroupCollection SupportedGroups
      {
        [DebuggerStepThrough]
        get
        {
          return m_obj.SupportedGroups;
        }
      }

      public Boolean HasChildren
      {
        [DebuggerStepThrough]
        get
        {
          return m_obj.HasChildren;
        }
      }
    }
    #endregion
  }
}
