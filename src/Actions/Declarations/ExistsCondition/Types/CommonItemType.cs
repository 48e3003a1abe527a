/*
 * Collects condition holders for an item type, each under a divisor condition or with no
 * condition. When a concrete ItemType is initialized, the first holder that fits the given
 * divisors is attached to it. The holder list is filled through the ISetter members.
 */
using Quest.Schema.Common.Actions.Declarations.ExistsCondition.Condition;
using Quest.Schema.Common.Base;
using Quest.Schema.Common.Interfaces.Declarations;
using Quest.Schema.Common.Interfaces.Declarations.Base;
using Quest.Schema.Common.Interfaces.Types;
using Quest.Schema.Common.Types.WithItemTypes;

namespace Quest.Schema.Common.Actions.Declarations.ExistsCondition.Types
{
  public sealed class CommonItemType<TDvsr> : Quest.Schema.Common.Types.Model.CommonItemType<TDvsr, ItemType, NullContext>,
    ISetter<TDvsr, ConditionHolder>
  {
    #region Constructors

    public CommonItemType()
    {
      m_conditionHolders = new CommonContentCollection<TDvsr, ConditionHolder>(this, true);
    }

    #endregion

    #region CustomInitialize

    protected override void CustomInitialize(ItemType concreteObj, ItemTypeContext<ITreeMainType, NullContext> context,
      params TDvsr[] divisors)
    {
      base.CustomInitialize(concreteObj, context, divisors);
      // If no stored holder fits the divisors, the item gets ConditionHolder.NotSupported, so it
      // never holds a null holder.
      var holder = m_conditionHolders.GetFirstConcreteForDivisor(divisors) ?? ConditionHolder.NotSupported;
      concreteObj.SetHolder(holder);
    }

    #endregion

    void ISetter<TDvsr, ConditionHolder>.SetValue(ConditionHolder value)
    {
      // The holder is added with no condition.
      m_conditionHolders.Add(value);
    }

    void ISetter<TDvsr, ConditionHolder>.SetValue(Quest.Schema.Common.Interfaces.Declarations.Condition<TDvsr> condition, ConditionHolder value)
    {
      // The holder is added under the given divisor condition.
      m_conditionHolders.Add(condition, value);
    }

    #region Data

    private readonly CommonContentCollection<TDvsr, ConditionHolder> m_conditionHolders;

    #endregion
  }
}
