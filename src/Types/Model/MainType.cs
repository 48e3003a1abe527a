/*
 * Tree-aware main type that adds group handling and view/edit data on top of the generic main
 * type. A group type resolves its group indexes through the owning set into group types and merges
 * their tree groups; a non-group type uses the list given to SetTreeGroups. For views it offers
 * only the custom loads and supported groups shared by all its item types. Each derived list comes
 * from a private Generate method handed to a ThreadSafeObjectHolder, and those methods read
 * m_groups and m_groupIndexes.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Quest.Schema.Common.Interfaces.Tree.Groups;
using Quest.Schema.Common.Interfaces.Types;
using Quest.Schema.Common.Interfaces.Viewer.Template;
using Quest.Schema.Common.Interfaces.Viewer.Template.Editor;
using Quest.Schema.Common.Types.WithItemTypes;
using Quest.Shared.Collections;
using Quest.Shared.Memorizing;


namespace Quest.Schema.Common.Types.Model {
    [DebuggerTypeProxy(typeof(MainType<>.DebugView))]
    public class MainType<TItemType> : Quest.Schema.Common.Types.WithItemTypes.MainType<TItemType, ITreeMainType>, ITreeMainType   where TItemType : Schema.Common.Types.Model.ItemType  {
        #region DebugView
        /// <summary>
        /// Projection shown by the debugger in place of the raw fields: type info, set, item types
        /// and tree groups.
        /// </summary>
        protected sealed class DebugView{
            private readonly MainType<TItemType> m_obj;
            public DebugView(MainType<TItemType> obj)
            {
                m_obj = obj;
            }
            public TypeInfo Info{ [DebuggerStepThrough] get { return m_obj.Index; } }

            public ITypeSet Set { [DebuggerStepThrough] get { return m_obj.Set; } }

            public ItemTypeCollection<TItemType> ItemTypes { [DebuggerStepThrough] get { return m_obj.ItemTypes; } }

            public IList<GroupInfo> Groups { [DebuggerStepThrough] get { return m_obj.TreeGroups;} }
        }
        #endregion
        #region ViewEdit
        /// <summary>
        /// These explicit interface members cast Set to the interface type, which throws
        /// InvalidCastException if the set does not implement it.
        /// </summary>
        ITreeSet ITreeGroupsType.Set{ [DebuggerStepThrough] get {return (ITreeSet)Set;}}
        bool ITreeGroupsType.IsGroup { [DebuggerStepThrough] get { return Info.IsGroup;} }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private IList<GroupInfo> m_groups;
        internal void SetTreeGroups(IList<GroupInfo> groups) {
            // Null becomes the shared empty NullList, so m_groups is never null.
            m_groups = groups ?? NullList<GroupInfo>.Instance;
        }

        public IList<GroupInfo> TreeGroups { [DebuggerStepThrough] get { return m_treeGroups.Value;}        }
        int[] ITreeGroupsType.GroupIndexes{ [DebuggerStepThrough] get {return m_groupIndexes;}}
        internal void SetGroupIndexes(List<int> indexes) {
            // A group type must receive at least one index, and a non-group type only null or an
            // empty list. A null list keeps the current array (empty from the constructor);
            // otherwise the list is copied to an array.
            if(Info.IsGroup) {
                if(ReferenceEquals(indexes,null) || indexes.Count == 0) {
                    throw new ApplicationException("Try create group item type without group indexes");
                }
            }else if(!ReferenceEquals(indexes, null) && indexes.Count !=0){{
                throw new ApplicationException("Try add group indexes to non group item type");
                }
            }
            if(!ReferenceEquals(indexes, null)) {
                m_groupIndexes = indexes.ToArray();
            }
        }

        IList<ITreeGroupsType> ITreeGroupsType.GroupTypes { [DebuggerStepThrough] get { return m_groupTypes.Value; } }
        
        /// <summary>
        /// Exposes the integer inside the TypeInfo returned by Index.
        /// </summary>
        int IViewEditType.Index { [DebuggerStepThrough] get { return Index.Index;} }
        IList<ViewSupportedLoad> IViewEditType.CustomLoads { get { return m_customLoads.Value;} }
        ViewSupportedGroupList IViewEditType.SupportedGroups { get { return m_viewGroups.Value;} }
        IViewEditTreeSet IViewEditType.Set { [DebuggerStepThrough] get { return (IViewEditTreeSet)Set;} }       
        #endregion
        int IType.Index { get { return Index.Index; } }
        private int[] m_groupIndexes;
        public MainType()
        {
            m_groups = NullList<GroupInfo>.Instance;
            m_groupIndexes = new int[0];
            // Each holder gets its Generate method as the factory; those methods read the group
            // fields set above.
            m_groupTypes = new ThreadSafeObjectHolder<IList<ITreeGroupsType>>(GenerateGroupsTypes);
            m_groupTypesTreeGroups = new ThreadSafeObjectHolder<IList<GroupInfo>>(GenerateGroupTypesTreeGroups);
            m_treeGroups = new ThreadSafeObjectHolder<IList<GroupInfo>>(GenerateTreeGroups);
            m_customLoads = new ThreadSafeObjectHolder<IList<ViewSupportedLoad>>(GenerateCustomLoads);
            m_viewGroups = new ThreadSafeObjectHolder<ViewSupportedGroupList>(GenerateViewGroups);
        }

        
        private IList<GroupInfo> GenerateTreeGroups() {
            // Non-group types return the list from SetTreeGroups; group types return the merged
            // groups of their group types.
            if(!((ITreeGroupsType)this).IsGroup) {
                return m_groups;
            }
            return m_groupTypesTreeGroups.Value;
        }
        private IList<ITreeGroupsType> GenerateGroupsTypes()
        {
            var ret = new List<ITreeGroupsType>(m_groupIndexes.Length);
            // Each index is looked up in the set, and an unknown one throws. Duplicates are
            // dropped: indexes {3, 5, 3} resolving to types X, Y, X give [X, Y].
            for(int i =0; i < m_groupIndexes.Length; ++i) {
                ITreeGroupsType gtype = ((ITreeGroupsType)this).Set.GetGroupsType(m_groupIndexes[i]);
                if(ReferenceEquals(gtype, null)) {
                    throw new ApplicationException(String.Format("The group type index for group {0} is not found in Set", Info.Name));
                }
                if(!ret.Contains(gtype))
                {
                    ret.Add(gtype);
                }
            }
            ret.TrimExcess();
            return ret.AsReadOnly();
        }
        private IList<GroupInfo> GenerateGroupTypesTreeGroups() {
            // Union of the tree groups of all group types in first-seen order; twice the type
            // count is only the initial capacity.
            var ret = new List<GroupInfo>(((ITreeGroupsType)this).GroupTypes.Count*2);
            foreach(ITreeGroupsType t in (((ITreeGroupsType)this).GroupTypes)) {
                foreach(GroupInfo info in  t.TreeGroups) {
                    if(!ret.Contains(info)) {
                        ret.Add(info);
                    }
                }
            }
            ret.TrimExcess();
            return ret.AsReadOnly();
        }
        private ViewSupportedGroupList GenerateViewGroups() {
            var group0 = ItemTypes.GetByIndex(0);
            // Starts from the first item type's supported groups and keeps those every item type
            // supports: {A, B, C} and {B, C, D} leave {B, C}. With one item type the list is used
            // as is.
            var groups = new List<GroupInfo>(group0.SupportedGroups.Groups);
            if(ItemTypes.Count > 1) {
                foreach(var itype in ItemTypes) {
                    for(int i =0; i < groups.Count; ++i) {
                        var g = groups[i];
                        if(!itype.SupportedGroups.Contains(g)) {
                            groups.Remove(g);
                            // Removal shifts later entries down, so i steps back to re-check the
                            // same position.
                            --i;
                        }
                    }
                    // An empty intersection cannot grow again, so the remaining item types are
                    // skipped.
                    if(groups.Count == 0) {
                        break;
                    }
                }
            }
            var vg = new ViewSupportedGroupList(groups.Count);
            foreach(var info in groups) {
                // Each surviving group is paired with all of its indexes from the set.
                var vsg = new ViewSupportedGroup(info, ((ITreeSet)Set).GetAllIndexes(info));
                vg.Add(vsg);
            }
            return vg;
        }
        IList<ViewSupportedLoad> GenerateCustomLoads()
        {
            // With one item type, its own list is returned as is, without copying.
            if(ItemTypes.Count == 1) {
                return ItemTypes.GetByIndex(0).CustomLoads;
            }
            // Otherwise the same intersection as for supported groups: loads missing from any item
            // type are removed, and a new modifiable list is returned.
            var loads = new List<ViewSupportedLoad>(ItemTypes.GetByIndex(0).CustomLoads);
            foreach(var itype in ItemTypes) {
                for(int i=0; i < loads.Count; ++i) {
                    var l = loads[i];
                    if(!itype.CustomLoads.Contains(l))
                    {
                        loads.Remove(l);
                        --i;
                    }
                }
                if(loads.Count == 0) {
                    break;
                }
            }
            return loads;
        }
        private readonly ThreadSafeObjectHolder<IList<ViewSupportedLoad>> m_customLoads;
        private readonly ThreadSafeObjectHolder<ViewSupportedGroupList> m_viewGroups;

        private readonly ThreadSafeObjectHolder<IList<ITreeGroupsType>> m_groupTypes;
        private readonly ThreadSafeObjectHolder<IList<GroupInfo>> m_groupTypesTreeGroups;
        private readonly ThreadSafeObjectHolder<IList<GroupInfo>> m_treeGroups;
        #region Object methods

        /// <summary>
        /// Shows the type name and item type count, e.g. "Order ItemTypes:2".
        /// </summary>
        public override string ToString()
        {
            return string.Format ("{0} ItemTypes:{1}", Info.Name, ItemTypes.Count);
        }

        #endregion

    }
}
