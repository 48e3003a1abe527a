/*
 * Routes setter calls to the item types of an action hierarchy main type. Each SetValue overload
 * picks the item types matching the given masks through GetItemTypesByMask and forwards the value
 * to every one of them. The AllowAddActionDelegate path and the ActionHierarchyTypes path work the
 * same way. Public overloads filter by the inherited Condition, while explicit ones use the
 * condition the caller supplies.
 */
using Quest.Schema.Common.Actions.Declarations.ActionHierarchy.Concrete;
using Quest.Schema.Common.Base;
using Quest.Schema.Common.Interfaces.Actions.Contents;
using Quest.Schema.Common.Interfaces.Actions.Hierarchy;
using Quest.Schema.Common.Interfaces.Declarations;
using Quest.Schema.Common.Interfaces.Types;
using Quest.Schema.Common.Types;
using Quest.Schema.Common.Types.Interfaces.Types;
using Quest.Schema.Common.Types.WithItemTypes;

namespace Quest.Schema.Common.Actions.Declarations.ActionHierarchy.Common
{
    /// <summary> Здесь описывается поведение TypeInfo для элементов иерархии действий
    /// </summary>
    /// <typeparam name="TDvsr"></typeparam>
    public sealed class CommonMainType<TDvsr>
        : Types.WithItemTypes.CommonMainType<TDvsr, Types.WithItemTypes.MainType<ItemType, IMainType>, IMainType, CommonItemType<TDvsr, ActionContent>, ItemType, NullContext>
            , ISetterWithItemTypes<TDvsr, AllowAddActionDelegate>
            , ISetterWithItemTypes<TDvsr, ActionHierarchyTypes>
            , IItemTypeCommonContainer<TDvsr>
            , IItemTypeContainer
    {
        #region ISetterWithItemTypes<TDvsr,AllowAddActionDelegate> Members

        /// <summary>
        /// Item types are chosen with the inherited Condition, yet each one receives the
        /// single-argument SetValue with no condition attached.
        /// </summary>
        public void SetValue(AllowAddActionDelegate value, params int[] itemTypeMasks)
        {
            // The foreach casts each returned item to ISetter<TDvsr, AllowAddActionDelegate>, so
            // an item that does not implement it throws InvalidCastException here.
            foreach (ISetter<TDvsr, AllowAddActionDelegate> item in GetItemTypesByMask(Condition, itemTypeMasks))
                item.SetValue(value);
        }

        /// <summary>
        /// The caller's condition both filters the item types and is passed on to each of them
        /// together with the value.
        /// </summary>
        void ISetterWithItemTypes<TDvsr, AllowAddActionDelegate>.SetValue(Condition<TDvsr> condition, AllowAddActionDelegate value, params int[] itemTypeExtensionMasks)
        {
            foreach (ISetter<TDvsr, AllowAddActionDelegate> item in GetItemTypesByMask(condition, itemTypeExtensionMasks))
                item.SetValue(condition, value);
        }
        #endregion

        #region ISetterWithItemTypes<TDvsr,ActionHierarchyTypes> Members

        /// <summary>
        /// Mirrors the AllowAddActionDelegate overload, applied to ActionHierarchyTypes values.
        /// </summary>
        public void SetValue(ActionHierarchyTypes value, params int[] itemTypeMasks)
        {
            foreach (ISetter<TDvsr, ActionHierarchyTypes> item in GetItemTypesByMask(Condition, itemTypeMasks))
                item.SetValue(value);
        }

        /// <summary>
        /// Explicit ActionHierarchyTypes form, in which the given condition selects the items and
        /// travels with the value.
        /// </summary>
        void ISetterWithItemTypes<TDvsr, ActionHierarchyTypes>.SetValue(Condition<TDvsr> condition, ActionHierarchyTypes value, params int[] itemTypeExtensionMasks)
        {
            foreach (ISetter<TDvsr, ActionHierarchyTypes> item in GetItemTypesByMask(condition, itemTypeExtensionMasks))
                item.SetValue(condition, value);
        }
        #endregion

        #region IItemTypeContainer Members

        /// <summary>
        /// Exposes the inherited AddItemType through IItemTypeContainer without adding behaviour.
        /// </summary>
        void IItemTypeContainer.AddItemType(int itemType)
        {
            AddItemType(itemType);
        }

        #endregion
    }
}
