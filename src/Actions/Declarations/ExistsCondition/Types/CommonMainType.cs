/*
 * Lets condition values be set on the exists-condition main type by pushing them down to each item
 * type that the given masks select. Each value goes in either under the instance's own Condition
 * or under a condition the caller supplies. A string equal to
 * ExistsConditionDeclarationsBase.ConditionNotSupported becomes the shared
 * ConditionHolder.NotSupported, and any other string is wrapped in a new StandardConditionHolder.
 */
using System.Linq;
using Quest.Schema.Common.Actions.Declarations.ExistsCondition.Condition;
using Quest.Schema.Common.Base;
using Quest.Schema.Common.Interfaces.Declarations;
using Quest.Schema.Common.Types;
using Quest.Schema.Common.Types.Interfaces.Types;
using Quest.Schema.Common.Types.Model;

namespace Quest.Schema.Common.Actions.Declarations.ExistsCondition.Types
{
    public sealed class CommonMainType<TDvsr> :
        Quest.Schema.Common.Types.Model.CommonMainType<TDvsr, MainType<ItemType>, CommonItemType<TDvsr>, ItemType, NullContext>
            , IExistsConditionSetter<TDvsr>
    {
        #region Setter Support
        /// <summary>
        /// Adds an item type with mask 0 under the instance's Condition only when the lookup for
        /// mask 0 finds none, so calling this repeatedly does not add duplicates.
        /// </summary>
        internal void AddNoneItemType()
        {
            if (GetItemTypesByMask(Condition, 0).Count() == 0)
                ((IItemTypeCommonContainer<TDvsr>)this).AddItemType(Condition, 0);
        }
        #endregion

        #region ISetterWithItemTypes<TDvsr,string> Members

        public void SetValue(string value, params int[] itemTypeMasks)
        {
            // One holder is built per call, and the same holder object is handed to every matched
            // item type. If no item type matches, the holder is simply discarded.
            var holder = value == ExistsConditionDeclarationsBase.ConditionNotSupported ? ConditionHolder.NotSupported : new StandardConditionHolder(value);
            foreach (ISetter<TDvsr, ConditionHolder> item in GetItemTypesByMask(Condition, itemTypeMasks))
                item.SetValue(holder);
        }

        /// <summary>
        /// Unlike the public overload, both the mask lookup and the value being set use the passed
        /// condition rather than the instance's Condition.
        /// </summary>
        void ISetterWithItemTypes<TDvsr, string>.SetValue(Quest.Schema.Common.Interfaces.Declarations.Condition<TDvsr> condition, string value, params int[] itemTypeExtensionMasks)
        {
            var holder = value == ExistsConditionDeclarationsBase.ConditionNotSupported ? ConditionHolder.NotSupported : new StandardConditionHolder(value);
            foreach (ISetter<TDvsr, ConditionHolder> item in GetItemTypesByMask(condition, itemTypeExtensionMasks))
                item.SetValue(condition, holder);
        }
        #endregion

        #region ISetterWithItemTypes<TDvsr,ConditionHolder> Members

        /// <summary>
        /// This overload takes an already-built holder, so no string mapping happens, and the
        /// holder is shared across all matched item types.
        /// </summary>
        public void SetValue(ConditionHolder value, params int[] itemTypeMasks)
        {
            foreach (ISetter<TDvsr, ConditionHolder> item in GetItemTypesByMask(Condition, itemTypeMasks))
                item.SetValue(value);
        }

        void ISetterWithItemTypes<TDvsr, ConditionHolder>.SetValue(Quest.Schema.Common.Interfaces.Declarations.Condition<TDvsr> condition, ConditionHolder value, params int[] itemTypeExtensionMasks)
        {
            foreach (ISetter<TDvsr, ConditionHolder> item in GetItemTypesByMask(condition, itemTypeExtensionMasks))
                item.SetValue(condition, value);
        }

        #endregion
    }
}
