/*
 * Typed registration of MovePropertyDelegate per property. Each call pairs a PropertyInfo<TValue>
 * with a delegate of the same TValue, so mismatched types fail to compile.
 */
using Quest.Schema.Common.Actions.Declarations.ActionGen.Types;
using Quest.Schema.Common.Interfaces.ObjectProperties;
using Quest.Schema.Common.Interfaces.Declarations;

namespace Quest.Schema.Common.Actions.Declarations.ActionGen.Types.Common.MainInterfaces
{
    public interface IMovePropertyMethodSetter<TDvsr, THolderContext, TGenerationContext>
        where THolderContext : PropertyHolderContextBase
        where TGenerationContext : GenerationContextBase
    {
        void SetValue<TValue>(PropertyInfo<TValue> info, MovePropertyDelegate<TValue, THolderContext, TGenerationContext> method, params int[] itemTypeExtensionMasks);
        /// <summary>
        /// Conditional form: the Condition&lt;TDvsr&gt; comes first and the item type masks come
        /// last.
        /// </summary>
        void SetValue<TValue>(Condition<TDvsr> condition, PropertyInfo<TValue> info, MovePropertyDelegate<TValue, THolderContext, TGenerationContext> method, params int[] itemTypeExtensionMasks);
    }
}
