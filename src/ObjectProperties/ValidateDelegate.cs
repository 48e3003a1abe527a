/*
 * Takes a typed value, its holder and a context, and returns a list of Message items.
 */
using System.Collections.Generic;
using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.Interfaces.Messaging;
using Quest.Schema.Common.Interfaces.ObjectProperties.PropertyValues;

namespace Quest.Schema.Common.ObjectProperties
{
    public delegate IList<Message> ValidateDelegate<TValue, TContext>(IPropertyValue<TValue> value, IPropertyHolder holder, TContext context);
}
