/*
 * Returns the default-value setter for the main type described by the given TypeInfo.
 */
using Quest.Schema.Common.Interfaces.Types;

namespace Quest.Schema.Common.Types.Interfaces.Properties.Strategy.Default
{
    public interface IPropertyTypeSetGeneratorDefaultSetter<TDvsr>
    {
        IPropertyCommonMainTypeDefaultSetter<TDvsr> GetMainTypeSetter(TypeInfo info);
    }
}
