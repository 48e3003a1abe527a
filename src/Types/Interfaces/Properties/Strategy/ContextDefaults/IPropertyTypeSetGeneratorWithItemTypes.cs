/*
 * Returns the context-default setter for the main type identified by the given TypeInfo.
 */
using Quest.Schema.Common.Interfaces.Types;

namespace Quest.Schema.Common.Types.Interfaces.Properties.Strategy.ContextDefaults
{
    public interface IPropertyTypeSetGeneratorWithItemTypes<TDvsr>
    {
        IPropertyContextDefaultsSetter<TDvsr> GetMainTypeSetter(TypeInfo info);
    }
}
