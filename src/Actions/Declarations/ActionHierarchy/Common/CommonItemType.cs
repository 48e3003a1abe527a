/*
 * Collects allow-add-action strategies and hierarchy types for an item type declaration, each
 * stored against a condition, and applies them when a concrete item type is initialized. Values
 * arrive only through the two explicit ISetter implementations. The single-argument overloads
 * store the value under this declaration's current Condition, and the two-argument overloads store
 * it under the condition passed in. CustomInitialize runs the base initialization first, then
 * gives the concrete object the first stored value of each kind that matches the divisors.
 */
using Quest.Schema.Common.Base;
using Quest.Schema.Common.Interfaces.Actions;
using Quest.Schema.Common.Interfaces.Actions.Hierarchy;
using Quest.Schema.Common.Interfaces.Declarations.Base;
using Quest.Schema.Common.Interfaces.Types;
using Quest.Schema.Common.Types.WithItemTypes;
using Quest.Shared;

namespace Quest.Schema.Common.Actions.Declarations.ActionHierarchy.Common
{
    public sealed class CommonItemType<TDvsr, TCommonContent> : CommonItemType<TDvsr, Concrete.ItemType, IMainType, NullContext>,
        ISetter<TDvsr, AllowAddActionDelegate>,
        ISetter<TDvsr, ActionHierarchyTypes>
    {
        #region construction

        public CommonItemType()
        {
            // Each collection receives this declaration as its first argument, and the two are
            // filled independently.
            m_allowAddActionStrategies = new CommonContentCollection<TDvsr, AllowAddActionDelegate>(this, true);
            m_hierarchyType = new CommonContentCollection<TDvsr, ActionHierarchyTypes>(this, true);
        }

        #endregion
        #region private fields declaration

        private readonly CommonContentCollection<TDvsr, AllowAddActionDelegate> m_allowAddActionStrategies;

        private readonly CommonContentCollection<TDvsr, ActionHierarchyTypes> m_hierarchyType;

        #endregion

        





        #region Implementation of ISetter<TDvsr, AllowAddActionDelegate>

        void ISetter<TDvsr, AllowAddActionDelegate>.SetValue(AllowAddActionDelegate value)
        {
            // The entry is stored under the Condition in effect at the moment of the call, not one
            // chosen later.
            m_allowAddActionStrategies.Add(Condition, value);
        }

        void ISetter<TDvsr, AllowAddActionDelegate>.SetValue(Interfaces.Declarations.Condition<TDvsr> condition, AllowAddActionDelegate value)
        {
            m_allowAddActionStrategies.Add(condition, value);
        }

        #endregion
        #region Implementation of ISetter<TDvsr,ActionHierarchyTypes>

        void ISetter<TDvsr, ActionHierarchyTypes>.SetValue(ActionHierarchyTypes value)
        {
            m_hierarchyType.Add(Condition, value);
        }

        void ISetter<TDvsr, ActionHierarchyTypes>.SetValue(Interfaces.Declarations.Condition<TDvsr> condition, ActionHierarchyTypes value)
        {
            m_hierarchyType.Add(condition, value);
        }

        #endregion



        #region overrides

        protected override void CustomInitialize(Concrete.ItemType concreteObj, ItemTypeContext<IMainType, NullContext> context,
            TDvsr[] divisors)
        {
            // Base initialization runs before the two values are set. If no entry fits the
            // divisors, the concrete object receives whatever GetFirstConcreteForDivisor returns
            // for that case.
            base.CustomInitialize(concreteObj, context, divisors);
            concreteObj.SetAllowAddActionStrategy(m_allowAddActionStrategies.GetFirstConcreteForDivisor(divisors));
            concreteObj.SetHierarchyType(m_hierarchyType.GetFirstConcreteForDivisor(divisors));
        }

        #endregion




    }
}
