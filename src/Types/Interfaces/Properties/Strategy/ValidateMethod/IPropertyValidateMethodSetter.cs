/*
 * Assigns ValidateDelegate callbacks to properties; each delegate is typed by both the property
 * value type and the holder context.
 */
using Quest.Schema.Common.ObjectProperties;
using Quest.Schema.Common.Interfaces.ObjectProperties;
using Dcl = Quest.Schema.Common.Interfaces.Declarations;

namespace Quest.Schema.Common.Types.Interfaces.Properties.Strategy.ValidateMethod
{
    public interface IPropertyValidateMethodSetter<TDvsr, THolderContext>
        where THolderContext : PropertyHolderContextBase
    {
        void SetValidateMethod<TValue>(
            PropertyInfo<TValue> info,
            ValidateDelegate<TValue, THolderContext> value,
            params int[] extensionMask);

        /// <summary>
        /// Applies the delegate only under the given condition; Dcl is an alias for the
        /// declarations namespace that holds Condition.
        /// </summary>
        void SetValidateMethod<TValue>(
            Dcl.Condition<TDvsr> condition,
            PropertyInfo<TValue> info,
            ValidateDelegate<TValue, THolderContext> value,
            params int[] extensionMask);
    }
}
