/*
 * Hands out a context-enabled setter for a TypeInfo; THolderContext has the same
 * PropertyHolderContextBase constraint that the returned setter requires.
 */
using Quest.Schema.Common.Interfaces.ObjectProperties;
using Quest.Schema.Common.Interfaces.Types;

namespace Quest.Schema.Common.Types.Interfaces.Properties.Strategy.ContextEnabledMethod
{
    public interface IPropertySetGeneratorWithContextEnabled<TDvsr, THolderContext>
        where THolderContext : PropertyHolderContextBase
    {
        IPropertyContextEnabledSetter<TDvsr, THolderContext> GetSetter(TypeInfo info);
    }
}
