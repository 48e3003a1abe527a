/*
 * Attaches ContextEnabledDelegate callbacks to properties, with or without a Dcl.Condition<TDvsr>,
 * and always with extension masks.
 */
using Quest.Schema.Common.ObjectProperties;
using Quest.Schema.Common.Interfaces.ObjectProperties;
using Dcl = Quest.Schema.Common.Interfaces.Declarations;

namespace Quest.Schema.Common.Types.Interfaces.Properties.Strategy.ContextEnabledMethod
{
    public interface IPropertyContextEnabledSetter<TDvsr, THolderContext>
        where THolderContext : PropertyHolderContextBase
    {
        /// <summary>
        /// The delegate is typed by THolderContext, not by TValue; TValue only decides which
        /// PropertyInfo is accepted.
        /// </summary>
        void AddContextEnabledMethod<TValue>(PropertyInfo<TValue> info, ContextEnabledDelegate<THolderContext> value, params int[] extensionMask);
        void AddContextEnabledMethod<TValue>(Dcl.Condition<TDvsr> condition, PropertyInfo<TValue> info, ContextEnabledDelegate<THolderContext> value, params int[] extensionMask);
    }
}
