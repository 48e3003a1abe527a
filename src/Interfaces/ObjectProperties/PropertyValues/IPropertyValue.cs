using Quest.Shared.Decorators.Values;

namespace Quest.Schema.Common.Interfaces.ObjectProperties.PropertyValues
{
    /// <summary>
    /// A property value. Values are compared by value.
    /// </summary>
    public interface IPropertyValue : IValue
    {
        /// <summary>
        /// True for a context default (<see cref="ContextDefaultInfo"/>), which only action properties accept as their default.
        /// </summary>
        bool IsContextDefault { get; }
    }

    public interface IPropertyValue<T> : IPropertyValue
    {
        new T Value { get; }
    }
}
