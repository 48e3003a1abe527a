/*
 * Declares what every property exposes: its info, name and value type.
 */
using System;

namespace Quest.Schema.Common.Interfaces.ObjectProperties
{
    public interface IProperty
    {
        PropertyInfo Info { get; }
        string Name { get; }
        Type ValueType { get; }
    }
}
