/*
 * Attaches context defaults, described by ContextDefaultInfo<TValue>, to properties, with
 * extension masks and an optional Condition<TDvsr>.
 */
using Quest.Schema.Common.Interfaces.Declarations;
using Quest.Schema.Common.Interfaces.ObjectProperties;
using Quest.Schema.Common.Interfaces.ObjectProperties.PropertyValues;

namespace Quest.Schema.Common.Types.Interfaces.Properties.Strategy.ContextDefaults
{
    public interface IPropertyContextDefaultsSetter<TDvsr>
    {
        void AddContextDefault<TValue>(PropertyInfo<TValue> info, ContextDefaultInfo<TValue> value, params int[] extensionMask);
        /// <summary>
        /// Conditional overload; TValue binds the PropertyInfo and the default to the same value
        /// type, so a mismatched pair fails to compile.
        /// </summary>
        void AddContextDefault<TValue>(Condition<TDvsr> condition, PropertyInfo<TValue> info, ContextDefaultInfo<TValue> value, params int[] extensionMask);
    }
}
