/*
 * Attaches a typed SavingActionPropertyPreHandling delegate to one property, optionally under a
 * Condition, limited by item type extension masks.
 */
using Quest.Schema.Common.Actions.Declarations.ActionConverter;
using Quest.Schema.Common.Interfaces.Actions;
using Quest.Schema.Common.Interfaces.ObjectProperties;
using Quest.Schema.Common.Interfaces.Declarations;

namespace Quest.Schema.Common.Actions.Declarations.ActionConverter.Types.Common
{
    public interface IConvertPropertyMethodSetter<TDvsr, TConvertContext>
    {
      /// <summary>
      /// The delegate's TValue must match the PropertyInfo's TValue, so a mismatched pair fails to
      /// compile.
      /// </summary>
      void SetValue<TValue>(PropertyInfo<TValue> info,
							SavingActionPropertyPreHandling<TValue, TConvertContext> method,
							params int[] itemTypeExtensionMasks);

      /// <summary>
      /// Conditional form: the Condition&lt;TDvsr&gt; comes first and the masks come last.
      /// </summary>
      void SetValue<TValue>(Condition<TDvsr> condition,
							PropertyInfo<TValue> info,
							SavingActionPropertyPreHandling<TValue, TConvertContext> method,
							params int[] itemTypeExtensionMasks);
      
    }
}
