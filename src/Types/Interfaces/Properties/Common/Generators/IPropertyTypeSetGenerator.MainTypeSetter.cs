/*
 * Adds a lookup to the partial generator that returns the common property container for the main
 * type described by a TypeInfo.
 */
using Quest.Schema.Common.Types.Interfaces.Properties.Common.Setters;
using Quest.Schema.Common.Interfaces.Types;

namespace Quest.Schema.Common.Types.Interfaces.Properties.Common.Generators
{
    public partial interface IPropertyTypeSetGenerator<TDvsr>
    {
        IPropertyCommonContainer<TDvsr> GetMainTypeSetter(TypeInfo info);
    }
}
