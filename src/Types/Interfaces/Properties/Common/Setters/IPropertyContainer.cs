/*
 * Base contract for receiving property definitions with no condition and no item type restriction.
 */
using Quest.Schema.Common.Interfaces.ObjectProperties;

namespace Quest.Schema.Common.Types.Interfaces.Properties.Common.Setters
{
    public interface IPropertyContainer
    {
        void AddProperty<TValue>(PropertyInfo<TValue> info);
    }
}
