/*
 * Extends the plain property container with an overload that attaches a property only when a
 * Condition<TDvsr> holds.
 */
using Quest.Schema.Common.Interfaces.ObjectProperties;
using Quest.Schema.Common.Interfaces.Declarations;

namespace Quest.Schema.Common.Types.Interfaces.Properties.Common.Setters
{
    public interface IPropertyCommonContainer<TDvsr> : IPropertyContainer
    {
        void AddProperty<TValue>(Condition<TDvsr> condition, PropertyInfo<TValue> info);
    }
}
