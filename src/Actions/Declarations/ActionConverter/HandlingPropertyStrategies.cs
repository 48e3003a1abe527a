/*
 * Decides how a property of an action is stored while converting it: the default strategy asks for
 * no saving status, and a helper says whether an owner is a property edit that changes one
 * property and nothing else.
 */
using Quest.Schema.Common.Interfaces.Actions;
using Quest.Schema.Common.Interfaces.ObjectProperties.PropertyValues;

namespace Quest.Schema.Common.Actions.Declarations.ActionConverter
{
  public abstract class HandlingPropertyStrategies<TConvertContext>
  {
    public static SavingActionPropertyStatuses Default<TValue>(IPropertyValue<TValue> value, ActionOwner owner, TConvertContext context)
    {
      // With no flags set, the value reaches the conversion context without any special saving
      // treatment.
      return SavingActionPropertyStatuses.None;
    }

    public static bool IsSinglePropertyAlterAction(ActionOwner owner)
    {
      // The cast throws InvalidCastException for any owner that is not a DDLPropActionEdit.
      var alterOwner = (DDLPropActionEdit) owner;
      // All four tests must hold: the index check, exactly one property, no sub-actions and no
      // suspended sub-actions.
      return alterOwner.Info.Index == -3 &&
             alterOwner.Properties.Count == 1 &&
             alterOwner.SubActionsCount == 0 &&
             !alterOwner.HasSuspendedSubActions;
    }
  }
}
