/*
 * Looks up the setter for holder-value methods for the main type described by a TypeInfo.
 */
using Quest.Schema.Common.Interfaces.Types;

namespace Quest.Schema.Common.Types.Interfaces.Properties.Strategy.GetHolderPropertyMethod
{
    public interface IPropertyTypeSetGeneratorWithItemTypes<TDvsr, TPHolder>
    {
        IPropertyCommonMainTypeWithItemTypes<TDvsr> GetMainTypeSetter(TypeInfo info);
    }
}
