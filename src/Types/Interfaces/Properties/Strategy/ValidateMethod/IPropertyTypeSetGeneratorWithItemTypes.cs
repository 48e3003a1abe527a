/*
 * Returns the validate-method setter for a main type; THolderContext carries the same
 * PropertyHolderContextBase constraint that the returned setter requires.
 */
using Quest.Schema.Common.Interfaces.ObjectProperties;
using Quest.Schema.Common.Interfaces.Types;

namespace Quest.Schema.Common.Types.Interfaces.Properties.Strategy.ValidateMethod
{
    public interface IPropertyTypeSetGeneratorWithItemTypes<TDvsr, THolderContext>
        where THolderContext : PropertyHolderContextBase
    {
        IPropertyValidateMethodSetter<TDvsr, THolderContext> GetMainTypeSetter(TypeInfo info);
    }
}
