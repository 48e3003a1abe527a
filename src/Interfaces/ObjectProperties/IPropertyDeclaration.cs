/*
 * Declares a property as a type defines it, adding whether it has a default and what that default
 * is.
 */
using Quest.Schema.Common.Base;
using Quest.Schema.Common.Interfaces.ObjectProperties.PropertyValues;

namespace Quest.Schema.Common.Interfaces.ObjectProperties
{
    public interface IPropertyDeclaration : IProperty, IConcreteObjectBase<PropertyInfo>
    {
        bool HasDefault { get; }
        IPropertyValue Default { get; }
    }
}
