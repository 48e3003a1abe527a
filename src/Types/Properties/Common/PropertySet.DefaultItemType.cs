/*
 * Specialises the property set to items of the ItemType declared over the given declaration
 * collection, and exposes each item type's declarations by type index through
 * IPropertyDeclarationContainer. If no item type exists for an index, the lookup reports false and
 * returns null.
 */
using System;
using Quest.Schema.Common.Interfaces.ObjectProperties;
using Quest.Schema.Common.ObjectProperties.Collection;
using Quest.Schema.Common.Types.Properties.Common;
using Quest.Shared.Diagnostics.Documentation.Attributes;

namespace Quest.Schema.Common.Types.Properties.Common
{
    [DocName("Type set with properties for {Divisor} server version")]
    public sealed class PropertySet<TIProperty, TPropDeclColl> : PropertySet<ItemType<TIProperty, TPropDeclColl>, TIProperty, TPropDeclColl>, IPropertyDeclarationContainer
        where TIProperty : IPropertyDeclaration
        where TPropDeclColl : PropertyDeclarationCollectionBase<TIProperty>, new()
    {
        #region Implementation of IPropertyDeclarationContainer

        /// <summary>
        /// Looks up the item type for typeIndex and hands back its Properties collection. When no
        /// item type exists, the out value is null and the result is false.
        /// </summary>
        public bool TryGetPropertyDeclarationCollection(int typeIndex, out IPropertyDeclarationCollection propertyDeclarationCollection)
        {
            ItemType<TIProperty, TPropDeclColl> itemType;
            if (!TryGetItemType(typeIndex, out itemType))
            {
                propertyDeclarationCollection = null;
                return false;
            }
            propertyDeclarationCollection = itemType.Properties;
            return true;
        }

        #endregion
    }
}
