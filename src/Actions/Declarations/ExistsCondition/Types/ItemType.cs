/*
 * Extends the model item type with a condition holder that is attached after construction through
 * the internal SetHolder call. Until that call, the Condition property returns null.
 */
namespace Quest.Schema.Common.Actions.Declarations.ExistsCondition.Types
{
  using Quest.Schema.Common.Actions.Declarations.ExistsCondition.Condition;
  using Quest.Schema.Common.Types.Model;
  using System.Diagnostics;

  public sealed class ItemType : Quest.Schema.Common.Types.Model.ItemType
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private ConditionHolder m_condition;

    #region Interface members
    public ConditionHolder Condition
    {
      [DebuggerStepThrough]
      get { return m_condition; }
    }
    #endregion

    internal void SetHolder(ConditionHolder holder)
    {
      m_condition = holder;
    }
  }
}
