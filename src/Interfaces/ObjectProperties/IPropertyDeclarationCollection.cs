/*
 * Declares the lookup of declarations: a container finds the collection for a type index, and that
 * collection finds a declaration by PropertyInfo.
 */
namespace Quest.Schema.Common.Interfaces.ObjectProperties
{
    public interface IPropertyDeclarationCollection
    {
        IPropertyDeclaration this[PropertyInfo property] { get; }
        bool TryGetValue(PropertyInfo info, out IProperty property);
    }

    public interface IPropertyDeclarationContainer
    {
        bool TryGetPropertyDeclarationCollection(int typeIndex, out IPropertyDeclarationCollection collection);
    }
}
