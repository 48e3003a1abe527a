/*
 * Generation-side counterpart of the converter's common property. Its concrete objects are
 * IProperty<THolderContext, TGenerationContext>, and AddMove registers delegates with or without a
 * Condition<TDvsr>.
 */
using Quest.Schema.Common.ObjectProperties.Properties.Common;
using Quest.Schema.Common.Actions.Declarations.ActionGen.Types.Concrete;
using Quest.Schema.Common.Base;
using Quest.Schema.Common.Interfaces.ObjectProperties;
using Quest.Schema.Common.Interfaces.Declarations;

namespace Quest.Schema.Common.Actions.Declarations.ActionGen.Types.Common
{
    public interface ICommonProperty<TDvsr, THolderContext, TGenerationContext> :
		ObjectProperties.Properties.Common.ICommonProperty<TDvsr, IProperty<THolderContext, TGenerationContext>, NullContext>
        where THolderContext : PropertyHolderContextBase
        where TGenerationContext : GenerationContextBase
    {
        /// <summary>
        /// Any System.Delegate is accepted here; IMovePropertyMethodSetter offers the typed
        /// MovePropertyDelegate form.
        /// </summary>
        void AddMove(Condition<TDvsr> condition, System.Delegate method);
        void AddMove(System.Delegate method);
    }
}
