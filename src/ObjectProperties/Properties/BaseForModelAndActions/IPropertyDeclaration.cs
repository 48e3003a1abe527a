/*
 * Property declaration bound to a holder context. IsContextDepend is a flag, and ContextEnabled
 * returns a state for a holder in that context.
 */
using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.Interfaces.ObjectProperties;
using Quest.Schema.Common.Base;

namespace Quest.Schema.Common.ObjectProperties.Properties.BaseForModelAndActions
{
    public interface IPropertyDeclaration<THolderContext> : IPropertyDeclaration, IConcreteObjectBase<PropertyInfo>
    {
        bool IsContextDepend { get; }
        PropertyContextStates ContextEnabled(IPropertyHolder holder, THolderContext context);
    }
}
