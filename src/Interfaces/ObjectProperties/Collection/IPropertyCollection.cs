/*
 * Declares the store of one holder's property values keyed by PropertyInfo, with setters, getters,
 * try-getters, default and context-state queries, and a Clone that returns another collection of
 * the same contract.
 */
using Quest.Schema.Common.Interfaces.ObjectProperties.PropertyValues;

namespace Quest.Schema.Common.Interfaces.ObjectProperties.Collection
{
    /// <summary>
    /// The property values of one holder.
    /// </summary>
    public interface IPropertyCollection
    {
        int Count { get; }

        /// <summary>
        /// RemoveProperty reports its outcome as a bool, whereas ClearProperty returns nothing.
        /// </summary>
        bool RemoveProperty(PropertyInfo info);
        /// <summary>
        /// The setter overloads take an untyped object, a value typed through
        /// PropertyInfo&lt;TValue&gt;, or a ready IPropertyValue.
        /// </summary>
        void SetProperty(PropertyInfo property, object value);
        void SetProperty<TValue>(PropertyInfo<TValue> property, TValue value);
        void SetProperty(PropertyInfo property, IPropertyValue value);
        void ClearProperty(PropertyInfo property);

        IPropertyValue GetProperty(PropertyInfo property);
        IPropertyValue<TValue> GetProperty<TValue>(PropertyInfo<TValue> property);
        /// <summary>
        /// The stored value, without checking the declaration; null if none is stored.
        /// </summary>
        IPropertyValue GetNoCheckProperty(PropertyInfo property);
        bool Contains(PropertyInfo property);
        bool TryGetProperty(PropertyInfo property, out IPropertyValue value);
        bool TryGetProperty<TValue>(PropertyInfo<TValue> property, out IPropertyValue<TValue> value);
        bool TryGetNotNullProperty(PropertyInfo property, out IPropertyValue value);
        bool TryGetNotNullProperty<TValue>(PropertyInfo<TValue> property, out IPropertyValue<TValue> value);
        bool IsPropertyDefault(PropertyInfo property);
        /// <summary>
        /// PropertyContextStates names share values, so compare the result by value, not by alias.
        /// </summary>
        PropertyContextStates GetPropertyContextState(PropertyInfo property);

        IPropertyCollection Clone();
    }
}
