/*
 * Registers default values for properties of a main type, either unconditionally or under a
 * Condition<TDvsr>, and each call takes extension masks.
 */
using Quest.Schema.Common.Interfaces.Declarations;
using Quest.Schema.Common.Interfaces.ObjectProperties;
using Quest.Schema.Common.Interfaces.ObjectProperties.PropertyValues;

namespace Quest.Schema.Common.Types.Interfaces.Properties.Strategy.Default
{
    public interface IPropertyCommonMainTypeDefaultSetter<TDvsr>
    {
        void AddDefault<TValue>(PropertyInfo<TValue> info, TValue value, params int[] extensionMask);
        void AddDefault<TValue>(Condition<TDvsr> condition, PropertyInfo<TValue> info, TValue value, params int[] extensionMask);

        /// <summary>
        /// These overloads take an IPropertyValue&lt;TValue&gt; wrapper instead of a raw TValue, so
        /// a default can be supplied in either form.
        /// </summary>
        void AddDefault<TValue>(PropertyInfo<TValue> info, IPropertyValue<TValue> value, params int[] extensionMask);
        void AddDefault<TValue>(Condition<TDvsr> condition, PropertyInfo<TValue> info, IPropertyValue<TValue> value, params int[] extensionMask);
    }
}
