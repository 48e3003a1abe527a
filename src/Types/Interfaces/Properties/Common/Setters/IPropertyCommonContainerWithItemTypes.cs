/*
 * Combines the item-type container and the conditional container, and adds an overload that takes
 * a condition and item type extension masks in the same call.
 */
using Quest.Schema.Common.Interfaces.Declarations;
using Quest.Schema.Common.Interfaces.ObjectProperties;

namespace Quest.Schema.Common.Types.Interfaces.Properties.Common.Setters
{
    public interface IPropertyCommonContainerWithItemTypes<TDvsr> : IPropertyContainerWithItemTypes, IPropertyCommonContainer<TDvsr>
    {
        void AddProperty<TValue>(Condition<TDvsr> condition, PropertyInfo<TValue> info, params int[] itemTypeExtensionMasks);
    }
}
