/*
 * A type set whose item types carry property declaration collections. A numeric type index can be
 * mapped straight to that item's declarations through TryGetItemType.
 */
using System;
using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.Interfaces.ObjectProperties;
using Quest.Schema.Common.ObjectProperties.Collection;
using Quest.Schema.Common.ObjectProperties.Properties.Common;
using Quest.Schema.Common.Types.WithItemTypes;
using Quest.Shared.Diagnostics.Documentation.Attributes;

namespace Quest.Schema.Common.Types.Properties.Common
{
	/// <summary>
	/// Container type with collecions of property declarations
	/// </summary>
	/// <typeparam name="TIProperty"></typeparam>
	/// <typeparam name="TPropDeclColl"></typeparam>
	[DocName("Type set with properties for {Divisor} server version")]
    public class PropertySet<TItemType, TIProperty, TPropDeclColl> : TypeSet<MainType<TItemType, TIProperty, TPropDeclColl>, TItemType, IPropertyMainType<TIProperty>>, IPropertyDeclarationContainer
        where TItemType : ItemType<TIProperty, TPropDeclColl>
        where TIProperty : IPropertyDeclaration
        where TPropDeclColl : PropertyDeclarationCollectionBase<TIProperty>, new()
	{
        #region Public Members
        /// <summary>
        /// On a miss, the out value is null and the result is false. On a hit, the result is true
        /// and the item's Properties is returned even if InitializeProperties has not yet run, in
        /// which case that value is null.
        /// </summary>
        public bool TryGetPropertyDeclarationCollection(int typeIndex, out IPropertyDeclarationCollection propertyDeclarationCollection)
        {
            TItemType item;
            if(!TryGetItemType(typeIndex, out item))
            {
                propertyDeclarationCollection = null;
                return false;
            }

            propertyDeclarationCollection = item.Properties;
            return true;
        }
        #endregion
	}
}
