/*
 * Main type contract that exposes an IList of extension properties whose element type must
 * implement IProperty.
 */
using System.Collections.Generic;
using Quest.Schema.Common.Interfaces.ObjectProperties;
using Quest.Schema.Common.Interfaces.Types;

namespace Quest.Schema.Common.Types.Properties.Common
{
    public interface IPropertyMainType<TIProperty> : IMainType
        where TIProperty : IProperty
    {
        IList<TIProperty> ExtensionProperties { get; }
    }
}
