/*
 * Extends the item-type-aware main type with tree groups and group indexes, each stored per
 * condition in its own CommonContentCollection. Setter calls either record groups and indexes on
 * this object, or forward SupportedGroup and ViewSupportedLoad values to the item types selected
 * by masks. Overloads without a condition use the instance's Condition. CustomInitialize later
 * copies the groups and indexes chosen for the requested divisors onto the concrete TMainType.
 * Group indexes are checked against the type's Info before they are stored.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Quest.Schema.Common.Base;
using Quest.Schema.Common.Interfaces.Declarations.Base;
using Quest.Schema.Common.Interfaces.Tree.Groups;
using Quest.Schema.Common.Interfaces.Types;
using Quest.Schema.Common.Interfaces.Viewer.Template.Editor;
using Quest.Schema.Common.Types.Interfaces.Tree;
using Quest.Schema.Common.Types.WithItemTypes;

using Quest.Schema.Common.Interfaces.Declarations;

namespace Quest.Schema.Common.Types.Model
{
    [DebuggerTypeProxy(typeof(CommonMainType<,,,,>.DebugView))]
    public class CommonMainType<TDvsr, TMainType, TCItemType, TItemType, TContext>
        : Quest.Schema.Common.Types.WithItemTypes.CommonMainType<TDvsr, TMainType, ITreeMainType, TCItemType, TItemType, TContext>
            , ITreeCommonMainTypeWithItemTypesSetter<TDvsr>, ISetterWithItemTypes<TDvsr, ViewSupportedLoad>, ISetter<TDvsr, int>
        where TMainType : MainType<TItemType>, new()
        where TCItemType : CommonItemType<TDvsr, TItemType, TContext>, new()
        where TItemType : ItemType, new()
    {
        #region Overrides
        #region Base
        public CommonMainType()
        {
            // Both collections are created once here and are readonly, so every AddGroup and index
            // setter call on this object adds to the same two instances.
            m_groups = new CommonContentCollection<TDvsr, GroupInfo>(this, false);
            m_groupIndexes = new CommonContentCollection<TDvsr, int>(this, false);
        }
        #endregion
        #region FromCommonMainType<>
        protected override void CustomInitialize(TMainType concreteObj, TContext context, params TDvsr[] divisors)
        {
            // Base initialization runs first. The groups and indexes are then filtered for the
            // same divisors and set on the concrete object, so the concrete object receives only
            // the entries that apply to those divisors.
            base.CustomInitialize(concreteObj, context, divisors);
            concreteObj.SetTreeGroups(m_groups.GetConcreteForDivisor(divisors));
            concreteObj.SetGroupIndexes(m_groupIndexes.GetConcreteForDivisor(divisors));
        }
        #endregion
        #endregion

        #region Internal
        #region Members
        readonly CommonContentCollection<TDvsr, GroupInfo> m_groups;
        readonly CommonContentCollection<TDvsr, int> m_groupIndexes;
        #endregion
        #region Properties
        /// <summary>
        /// A new list is built on each read, so adding to or removing from the returned list never
        /// changes m_groups.
        /// </summary>
        internal IList<GroupInfo> TreeGroups
        {
            [DebuggerStepThrough]
            get { return new List<GroupInfo>(m_groups.GetAll()); }
        }
        #endregion
        #endregion

        #region Object
        #region Debug
        #region Overrides
        public override string ToString()
        {
            return string.Format("{0} CommonItemTypes:{1}", Info.Name, ItemTypes.Count);
        }
        #endregion
        /// <summary>
        /// The debugger shows this view instead of the object, because of the DebuggerTypeProxy
        /// attribute on the class. It reuses the base class's DebugView to supply Types and exposes
        /// the raw m_groups collection as Groups.
        /// </summary>
        protected sealed class DebugView
        {
            readonly CommonMainType<TDvsr, TMainType, TCItemType, TItemType, TContext> m_obj;
            readonly WithItemTypes.CommonMainType<TDvsr, TMainType, ITreeMainType, TCItemType, TItemType, TContext>.DebugView m_view;
            public DebugView(CommonMainType<TDvsr, TMainType, TCItemType, TItemType, TContext> obj)
            {
                m_obj = obj;
                m_view = new WithItemTypes.CommonMainType<TDvsr, TMainType, ITreeMainType, TCItemType, TItemType, TContext>.DebugView(m_obj);
            }
            #region Interface
            public TypeInfo Info
            {
                [DebuggerStepThrough]
                get { return m_obj.Index; }
            }
            public object Types
            {
                [DebuggerStepThrough]
                get { return m_view.Types; }
            }
            public object Groups
            {
                [DebuggerStepThrough]
                get { return m_obj.m_groups; }
            }
            #endregion
        }
        #endregion
        #endregion

        #region ITreeCommonMainTypeWithItemTypesSetter<TDvsr> Members

        void ITreeCommonMainTypeWithItemTypesSetter<TDvsr>.AddSupportedGroup(GroupInfo group, params int[] itemTypeExtensionMasks)
        {
            // A plain GroupInfo is wrapped in a SupportedGroup with an empty int array, so both
            // the GroupInfo and SupportedGroup overloads share one code path.
            InternalAddSupportedGroup(new SupportedGroup(group, new int[0]), itemTypeExtensionMasks);
        }

        void ITreeCommonMainTypeWithItemTypesSetter<TDvsr>.AddSupportedGroup(SupportedGroup group, params int[] itemTypeExtensionMasks)
        {
            InternalAddSupportedGroup(group, itemTypeExtensionMasks);
        }

        void ITreeCommonMainTypeWithItemTypesSetter<TDvsr>.AddSupportedGroup(Condition<TDvsr> condition, GroupInfo group, params int[] itemTypeExtensionMasks)
        {
            InternalAddSupportedGroup(condition, new SupportedGroup(group, new int[0]), itemTypeExtensionMasks);
        }

        void ITreeCommonMainTypeWithItemTypesSetter<TDvsr>.AddSupportedGroup(Condition<TDvsr> condition, SupportedGroup group, params int[] itemTypeExtensionMasks)
        {
            InternalAddSupportedGroup(condition, group, itemTypeExtensionMasks);
        }

        /// <summary>
        /// Sets the group on each item type matched by the masks under the instance's Condition.
        /// The explicit cast throws InvalidCastException for an item type that does not implement
        /// ISetter&lt;TDvsr, SupportedGroup&gt;, and if nothing matches, nothing is set.
        /// </summary>
        private void InternalAddSupportedGroup(SupportedGroup group, params int[] itemTypeExtensionMasks)
        {
            foreach (TCItemType itemType in GetItemTypesByMask(Condition, itemTypeExtensionMasks))
            {
                ((ISetter<TDvsr, SupportedGroup>)itemType).SetValue(group);
            }
        }

        /// <summary>
        /// Same as the overload above, except that both the mask lookup and the SetValue call use
        /// the caller's condition.
        /// </summary>
        private void InternalAddSupportedGroup(Condition<TDvsr> condition, SupportedGroup group, params int[] itemTypeExtensionMasks)
        {
            foreach (TCItemType itemType in GetItemTypesByMask(condition, itemTypeExtensionMasks))
            {
                ((ISetter<TDvsr, SupportedGroup>)itemType).SetValue(condition, group);
            }
        }
        #endregion

        #region ITreeCommonMainTypeSetter<TDvsr> Members

        void ITreeCommonMainTypeSetter<TDvsr>.AddGroup(GroupInfo group)
        {
            // A group added without a condition is recorded in m_groups under the instance's
            // Condition. The item types are not touched here; only the AddSupportedGroup calls
            // reach them.
            m_groups.Add(Condition, group);
        }

        void ITreeCommonMainTypeSetter<TDvsr>.AddGroup(Condition<TDvsr> condition, GroupInfo group)
        {
            m_groups.Add(condition, group);
        }

        void ITreeCommonMainTypeSetter<TDvsr>.AddSupportedGroup(GroupInfo group)
        {
            // These overloads take no masks and pass an empty mask array, which leaves it to
            // GetItemTypesByMask to decide which item types an empty mask selects.
            InternalAddSupportedGroup(new SupportedGroup(group, new int[0]), new int[0]);
        }

        void ITreeCommonMainTypeSetter<TDvsr>.AddSupportedGroup(Condition<TDvsr> condition, GroupInfo group)
        {
            InternalAddSupportedGroup(condition, new SupportedGroup(group, new int[0]), new int[0]);
        }

        void ITreeCommonMainTypeSetter<TDvsr>.AddSupportedGroup(SupportedGroup group)
        {
            InternalAddSupportedGroup(group, new int[0]);
        }

        void ITreeCommonMainTypeSetter<TDvsr>.AddSupportedGroup(Condition<TDvsr> condition, SupportedGroup group)
        {
            InternalAddSupportedGroup(condition, group, new int[0]);
        }

        #endregion


        #region ISetterWithItemTypes<TDvsr,ViewSupportedLoad> Members

        void ISetterWithItemTypes<ViewSupportedLoad>.SetValue(ViewSupportedLoad value, params int[] itemTypeMasks)
        {
            // Forwards the load setting to each matched item type through its ISetter<TDvsr,
            // ViewSupportedLoad> implementation. The cast throws InvalidCastException when an item
            // type lacks that implementation.
            foreach (TCItemType itemType in GetItemTypesByMask(Condition, itemTypeMasks))
            {
                ((ISetter<TDvsr, ViewSupportedLoad>)itemType).SetValue(value);
            }
        }

        void ISetterWithItemTypes<TDvsr, ViewSupportedLoad>.SetValue(Condition<TDvsr> condition, ViewSupportedLoad value, params int[] itemTypeExtensionMasks)
        {
            // The caller's condition is used both to pick the item types and as the condition
            // under which each value is set.
            foreach (TCItemType itemType in GetItemTypesByMask(condition, itemTypeExtensionMasks))
            {
                ((ISetter<TDvsr, ViewSupportedLoad>)itemType).SetValue(condition, value);
            }
        }

        #endregion

        #region ISetter<TDvsr,int> Members

        void ISetter<TDvsr, int>.SetValue(int value)
        {
            // The check runs before Add, so an invalid index is never stored. For example, if
            // Info.Group contains 1 and 2, SetValue(3) throws and m_groupIndexes stays unchanged.
            CheckInGroup(value);
            m_groupIndexes.Add(Condition, value);
        }

        void ISetter<TDvsr, int>.SetValue(Condition<TDvsr> condition, int value)
        {
            CheckInGroup(value);
            m_groupIndexes.Add(condition, value);

        }

        /// <summary>
        /// Throws ApplicationException when the type is not a group, or when index is missing from
        /// Info.Group. The IsGroup test runs first, so Info.Group is never consulted for a type
        /// that is not a group.
        /// </summary>
        private void CheckInGroup(int index)
        {
            if (!Info.IsGroup)
                throw new ApplicationException("Trying add group index to non group type");
            if (!Info.Group.Contains(index))
                throw new ApplicationException("Trying add group index doesn't contained in type info declaration");
        }
        #endregion
    }
}
