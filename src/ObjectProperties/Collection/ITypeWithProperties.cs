/*
 * A type that publishes its property declarations as TPropDeclColl. Its constraints match those of
 * IPropertyCollection, so the two interfaces can refer to each other.
 */
using System.Collections.ObjectModel;
using Quest.Schema.Common.Interfaces.Types;
using Quest.Schema.Common.Interfaces.ObjectProperties;
using Quest.Schema.Common.Interfaces.ObjectProperties.Collection;

namespace Quest.Schema.Common.ObjectProperties.Collection
{
    public interface ITypeWithProperties<TIProperty, TPropDeclColl>
        where TIProperty : IPropertyDeclaration
        where TPropDeclColl : PropertyDeclarationCollectionBase<TIProperty>
    {

        TPropDeclColl Properties { get; }
    }
}
