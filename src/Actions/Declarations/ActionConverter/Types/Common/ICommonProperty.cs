/*
 * Extends the shared common-property interface for the action converter, with
 * IProperty<THolderContext, TConvertContext> as the concrete objects and NullContext as the
 * context, and adds ways to register conversion delegates.
 */
using Quest.Schema.Common.ObjectProperties.Properties.Common;
using Quest.Schema.Common.Actions.Declarations.ActionConverter.Types.Concrete;
using Quest.Schema.Common.Base;
using Quest.Schema.Common.Interfaces.Actions;
using Quest.Schema.Common.Interfaces.ObjectProperties;
using Quest.Schema.Common.Interfaces.Declarations;

namespace Quest.Schema.Common.Actions.Declarations.ActionConverter.Types.Common
{
    public interface ICommonProperty<TDvsr, THolderContext, TConvertContext> :
		ObjectProperties.Properties.Common.ICommonProperty<TDvsr, IProperty<THolderContext, TConvertContext>, NullContext>
        where THolderContext : PropertyHolderContextBase
    {
        /// <summary>
        /// Accepts any System.Delegate, so the compiler does not check its signature; this overload
        /// also takes a Condition&lt;TDvsr&gt;.
        /// </summary>
        void AddConvert(Condition<TDvsr> condition, System.Delegate method);
        void AddConvert(System.Delegate method);
    }
}
