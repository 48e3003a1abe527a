/*
 * Registers a property for the listed item types; because the parameter is params, callers can
 * pass none, one or several.
 */
using Quest.Schema.Common.Interfaces.ObjectProperties;

namespace Quest.Schema.Common.Types.Interfaces.Properties.Common.Setters
{
    public interface IPropertyContainerWithItemTypes
    {
        void AddProperty<TValue>(PropertyInfo<TValue> info, params int[] itemTypes);
    }
}
