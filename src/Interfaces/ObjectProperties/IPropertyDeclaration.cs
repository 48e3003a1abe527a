using Quest.Schema.Common.Interfaces.ObjectProperties.PropertyValues;

namespace Quest.Schema.Common.Interfaces.ObjectProperties
{
    public interface IPropertyDeclaration : IProperty
    {
        bool HasDefault { get; }
        IPropertyValue Default { get; }
    }
}
