/*
 * Reads a typed value directly from a property holder, without any context argument.
 */
using Quest.Schema.Common.Interfaces.ObjectProperties;
using Quest.Schema.Common.Interfaces.ObjectProperties.PropertyValues;
using Quest.Schema.Common.Interfaces;

namespace Quest.Schema.Common.ObjectProperties
{
    public delegate TValue GetHolderValueDelegate<TValue>(IPropertyHolder holder);
}
