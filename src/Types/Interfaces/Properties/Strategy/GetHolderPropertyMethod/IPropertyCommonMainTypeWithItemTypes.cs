/*
 * Assigns GetHolderValueDelegate<TValue> callbacks to properties, unconditionally or under a
 * Condition<TDvsr>, along with extension masks.
 */
using Quest.Schema.Common.Interfaces.Declarations;
using Quest.Schema.Common.Interfaces.ObjectProperties;
using Quest.Schema.Common.ObjectProperties;

namespace Quest.Schema.Common.Types.Interfaces.Properties.Strategy.GetHolderPropertyMethod
{
    public interface IPropertyCommonMainTypeWithItemTypes<TDvsr>
    {
        /// <summary>
        /// The delegate and the PropertyInfo share TValue, so a delegate for the wrong value type
        /// is rejected at compile time.
        /// </summary>
        void SetGetHolderValueMethod<TValue>(PropertyInfo<TValue> info, GetHolderValueDelegate<TValue> value, params int[] extensionMask);
        void SetGetHolderValueMethod<TValue>(Condition<TDvsr> condition, PropertyInfo<TValue> info, GetHolderValueDelegate<TValue> value, params int[] extensionMask);
    }
}
