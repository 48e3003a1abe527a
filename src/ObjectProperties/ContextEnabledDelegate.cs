/*
 * Returns a PropertyContextStates for a property holder in a given context.
 */
using Quest.Schema.Common.Interfaces.ObjectProperties;
using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.Interfaces.ObjectProperties.PropertyValues;

namespace Quest.Schema.Common.ObjectProperties
{
    public delegate PropertyContextStates ContextEnabledDelegate<TContext>(IPropertyHolder holder, TContext context);
}
