/*
 * Action-side property declaration: HasContextDefaults is a flag, and SupportContextDefault
 * answers for an untyped ContextDefaultInfo.
 */
using Quest.Schema.Common.Interfaces.ObjectProperties;
using Quest.Schema.Common.Interfaces.ObjectProperties.PropertyValues;
using Quest.Schema.Common.ObjectProperties.Properties.BaseForModelAndActions;

namespace Quest.Schema.Common.ObjectProperties.Properties.Actions
{
    public interface IProperty<THolderContext> : IPropertyDeclaration<THolderContext>
       where THolderContext : PropertyHolderContextBase
    {
        bool HasContextDefaults { get; }
        bool SupportContextDefault(ContextDefaultInfo info);
    }
}
