/*
 * Declares three delegate signatures that each return a saving status and each take the caller's
 * conversion context. The first works on an IActionEdit, the second on an ItemType together with a
 * DDLPropActionEdit, and the third on a single typed property value and its ActionOwner.
 */
using Quest.Schema.Common.Interfaces.Actions;
using Quest.Schema.Common.Actions.Declarations.ActionConverter.Types.Concrete;
using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.Interfaces.ObjectProperties;
using Quest.Schema.Common.Interfaces.ObjectProperties.PropertyValues;

namespace Quest.Schema.Common.Actions.Declarations.ActionConverter
{
    public delegate SavingActionStatuses SavingActionPreHandlingStrategy<TConvertContext>(IActionEdit actionEdit, TConvertContext context);

    public delegate SavingActionStatuses SavingActionPreHandlingTypedStrategy<THolderContext, TConvertContext>(
        ItemType<THolderContext, TConvertContext> type, DDLPropActionEdit actionEdit, TConvertContext context)
        where THolderContext : PropertyHolderContextBase;

    /// <summary>
    /// Returns SavingActionPropertyStatuses rather than SavingActionStatuses, so checks on a single
    /// property report through their own status type.
    /// </summary>
    public delegate SavingActionPropertyStatuses SavingActionPropertyPreHandling<TValue, TConvertContext>(
        IPropertyValue<TValue> value, ActionOwner owner, TConvertContext context);
}
