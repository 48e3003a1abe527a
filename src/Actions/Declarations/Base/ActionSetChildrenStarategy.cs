/*
 * Declares two property-set types for action declarations. Both fix the property collection to
 * PropertyDeclarationCollection over the given property interface and holder context. The first
 * set also implements the item-type setter interface for a children strategy, taking a value plus
 * any number of item type masks. The second adds no members; it only constrains its item type to
 * the property-bearing ItemType over that collection.
 */
using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.Interfaces.Actions;
using Quest.Schema.Common.Interfaces.ObjectProperties;
using Quest.Schema.Common.Interfaces.Tree.Search;
using Quest.Schema.Common.ObjectProperties.Collection.Common;
using Quest.Schema.Common.ObjectProperties.Properties;
using Quest.Schema.Common.ObjectProperties.Properties.BaseForModelAndActions;
using Quest.Schema.Common.Types;
using Quest.Schema.Common.Types.Properties.Common;
using Quest.Schema.Common.Types.WithItemTypes;
using Quest.Shared.Collections;
using Quest.Shared.Diagnostics.Documentation.Attributes;

namespace Quest.Schema.Common.Actions.Declarations.Base
{
	/// <summary>
	/// Container for sub action generating implimentation
	/// </summary>
	/// <typeparam name="TIProperty"> Type of property intrface </typeparam>
	/// <typeparam name="THolderContext"> Type of holder context </typeparam>
	public class ActionSetChildrenStarategy<TIProperty, THolderContext, TChildrenStrategy> : 
        PropertySet<Concrete.ItemType<TIProperty, THolderContext, TChildrenStrategy>, TIProperty, PropertyDeclarationCollection<TIProperty, THolderContext>>,
        ISetterWithItemTypes<TChildrenStrategy>
        where TIProperty : IPropertyDeclaration<THolderContext>
        where THolderContext : PropertyHolderContextBase
	{
        #region ISetterWithItemTypes<TChildrenStrategy> Interface
        /// <summary>
        /// This is an explicit implementation, so it is reached only through an
        /// ISetterWithItemTypes&lt;TChildrenStrategy&gt; reference. Because itemTypeMasks is
        /// params, callers may pass zero or more masks.
        /// </summary>
        void ISetterWithItemTypes<TChildrenStrategy>.SetValue(TChildrenStrategy value, params int[] itemTypeMasks)
        {
            
        }
        #endregion
	}

        /// <summary>
        /// The constraint ties TItemType to the same collection type the set uses.
        /// TryGetPropertyDeclarationCollection can then hand out item.Properties without a cast.
        /// </summary>
        public class ActionSetBase<TItemType, TIProperty, THolderContext> : PropertySet<TItemType, TIProperty, PropertyDeclarationCollection<TIProperty, THolderContext>>
        where TItemType : Types.Properties.Common.ItemType<TIProperty, PropertyDeclarationCollection<TIProperty, THolderContext>>
        where TIProperty : IPropertyDeclaration<THolderContext>
        where THolderContext : PropertyHolderContextBase
    {
    }
}
