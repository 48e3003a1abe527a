/*
 * Abstract generator that builds a PropertySet. The generic constraints make the common main type,
 * common item type, concrete item type and property collection all agree on the same property
 * interface and collection type. The three explicit interface methods each return GetCommonObject
 * for the given TypeInfo, exposing the same common main type as an item-type setter, a property
 * setter, and a property setter with item types. The single-argument constructor passes a capacity
 * of 0.
 */
using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.Interfaces.ObjectProperties;
using Quest.Schema.Common.ObjectProperties;
using Quest.Schema.Common.ObjectProperties.Collection;
using Quest.Schema.Common.ObjectProperties.Properties.Common;
using Quest.Schema.Common.Types.Interfaces.Types;
using Quest.Schema.Common.Types.Interfaces.Properties.Common.Generators;
using Quest.Schema.Common.Types.Interfaces.Properties.Common.Setters;
using Quest.Schema.Common.Types.WithItemTypes;
using Quest.Schema.Common.Interfaces.Types;

namespace Quest.Schema.Common.Types.Properties.Common
{
    public abstract class PropertySetGenerator<TDvsr, TCMainType, TCItemType, TItemType, TICProperty, TIProperty, TPropDeclColl, TContext> :
		TypeSetGenerator<TDvsr, PropertySet<TItemType, TIProperty, TPropDeclColl>, TCMainType, MainType<TItemType, TIProperty, TPropDeclColl>, TContext>, 
        ITypeSetGeneratorItemTypeSetter<TDvsr>,
        IPropertyTypeSetGeneratorWithItemTypes<TDvsr>,
        IPropertyTypeSetGenerator<TDvsr>
        where TDvsr : Divisor
		where TCMainType : CommonMainType<TDvsr, TCItemType, TItemType, TICProperty, TIProperty, TPropDeclColl, TContext>, new()
        where TCItemType : CommonItemType<TDvsr, TItemType, TICProperty, TIProperty, TPropDeclColl, TContext>, new()
        where TItemType : ItemType<TIProperty, TPropDeclColl>, new()
        where TICProperty : ICommonProperty<TDvsr, TIProperty, TContext>
        where TIProperty : IPropertyDeclaration
        where TPropDeclColl : PropertyDeclarationCollectionBase<TIProperty>, new()
	{
		#region Constructors
		protected PropertySetGenerator(TContext context) : this(0, context)
		{
		}
        protected PropertySetGenerator(int capacity, TContext context)
            : base(capacity, context)
		{
		}
        #endregion

        #region ITypeSetGeneratorItemTypeSetter

        /// <summary>
        /// Callers holding only the item-type setter interface reach the common main type here.
        /// </summary>
        IItemTypeCommonContainer<TDvsr> ITypeSetGeneratorItemTypeSetter<TDvsr>.GetMainType(TypeInfo info)
        {
            return GetCommonObject(info);
        }

        #endregion

        #region IPropertyTypeSetGenerator Interface

        /// <summary>
        /// IPropertyTypeSetGenerator and IPropertyTypeSetGeneratorWithItemTypes both declare
        /// GetMainTypeSetter. Explicit implementation lets each return its own container type.
        /// </summary>
        IPropertyCommonContainer<TDvsr> IPropertyTypeSetGenerator<TDvsr>.GetMainTypeSetter(TypeInfo info)
        {
            return GetCommonObject(info);
        }

        #endregion

        #region IPropertyTypeSetGeneratorWithItemTypes Interface

        IPropertyCommonContainerWithItemTypes<TDvsr> IPropertyTypeSetGeneratorWithItemTypes<TDvsr>.GetMainTypeSetter(TypeInfo info)
        {
            return GetCommonObject(info);
        }

        #endregion
    }
}
