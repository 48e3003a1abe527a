/*
 * Property collection that also exposes an ITypeWithProperties. TPropDeclColl must be a
 * PropertyDeclarationCollectionBase of the same TIProperty, which keeps the declaration kind
 * consistent across both.
 */
using System.Collections.ObjectModel;
using Quest.Schema.Common.Interfaces.ObjectProperties.PropertyValues;
using Quest.Schema.Common.Interfaces.ObjectProperties;
using Quest.Schema.Common.Interfaces.ObjectProperties.Collection;

namespace Quest.Schema.Common.ObjectProperties.Collection
{
    public interface IPropertyCollection < TIProperty, TPropDeclColl > : Quest.Schema.Common.Interfaces.ObjectProperties.Collection.IPropertyCollection
        where TIProperty : IPropertyDeclaration
        where TPropDeclColl : PropertyDeclarationCollectionBase<TIProperty>
    {

        ITypeWithProperties<TIProperty, TPropDeclColl> Type { get; }
    }
}
