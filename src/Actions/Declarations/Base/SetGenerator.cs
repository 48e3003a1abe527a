/*
 * Abstract generator for action property sets, built on the property set generator with
 * BaseActionContext. It works with two divisor types. The inherited registration takes conditions
 * over TDvsr. The action-side container interface instead asks for AddCommonObject with a
 * Condition<TActionDvsr>, which is left abstract here. Subclasses implement it and register
 * through AddCommonObjectInternal, which forwards to the inherited overload. The explicit
 * interface getters each return GetCommonObject for the given TypeInfo, exposing the same common
 * main type under different interfaces.
 */
using Quest.Schema.Common.Base;
using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.Interfaces.Declarations;
using Quest.Schema.Common.Interfaces.ObjectProperties;
using Quest.Schema.Common.Interfaces.Types;
using Quest.Schema.Common.ObjectProperties.Collection;
using Quest.Schema.Common.ObjectProperties.Collection.Common;
using Quest.Schema.Common.ObjectProperties.Properties.BaseForModelAndActions;
using Quest.Schema.Common.ObjectProperties.Properties.Common;
using Quest.Schema.Common.Types.Properties.Common;
using Quest.Schema.Common.Types.Interfaces.Properties.Common.Setters;
using Quest.Schema.Common.Actions.Declarations.Base.Common;
using Quest.Schema.Common.Types.WithItemTypes;
using Quest.Schema.Common.Types.Interfaces.Types;
using Quest.Schema.Common.Types;

namespace Quest.Schema.Common.Actions.Declarations.Base
{
	public abstract class SetGenerator<TDvsr, TActionDvsr, TCMainType, TICProperty, TIProperty, THolderContext, TChildrenStrategy> : 
        PropertySetGenerator<TDvsr, TCMainType, Common.CommonItemType<TDvsr, TICProperty, TIProperty, THolderContext, TChildrenStrategy>, Concrete.ItemType<TIProperty, THolderContext, TChildrenStrategy>, TICProperty, TIProperty, PropertyDeclarationCollection<TIProperty, THolderContext>, BaseActionContext>,
        ISetGeneratorWithItemTypesFiller<TDvsr, TypeInfo, TChildrenStrategy>,
        ICommonObjectContainer<TActionDvsr, TypeInfo>,
        ITypeSetGeneratorItemTypeSetter<TActionDvsr>,
        ISetGeneratorFiller<TypeInfo, ISetterWithItemTypes<TDvsr, TChildrenStrategy>>
		where TDvsr : Divisor
        where TCMainType : Common.CommonMainType<TDvsr, TActionDvsr, TICProperty, TIProperty, THolderContext, TChildrenStrategy>, new()
        where TICProperty : ICommonProperty<TDvsr, TIProperty, BaseActionContext>
        where TIProperty : IPropertyDeclaration<THolderContext>
        where THolderContext : PropertyHolderContextBase
	{
        #region Abstract CommonObjectBase Overrides
        /// <summary>
        /// An overload for action-divisor conditions. It has no base counterpart to call, so each
        /// subclass decides how it maps onto a TDvsr condition.
        /// </summary>
        public abstract void AddCommonObject(Condition<TActionDvsr> condition, TypeInfo index);
        #endregion

        #region Constructors
        /// <summary>
        /// Delegates with capacity 0.
        /// </summary>
        protected SetGenerator(BaseActionContext context)
            : this(0, context)
		{
		}
        protected SetGenerator(int capacity, BaseActionContext context)
			: base(capacity, context)
		{
		}
        #endregion

        #region Methods to overwrite
        /// <summary>
        /// Calling through base reaches the inherited Condition&lt;TDvsr&gt; overload directly, not
        /// the abstract action-divisor overload declared here.
        /// </summary>
        protected void AddCommonObjectInternal(Condition<TDvsr> condition, TypeInfo index)
        {
            base.AddCommonObject(condition, index);
        }
        #endregion

        #region ITypeSetGeneratorItemTypeSetter

        /// <summary>
        /// The base class implements this interface for TDvsr; this implementation serves
        /// TActionDvsr. Both return the same common object for a TypeInfo.
        /// </summary>
        IItemTypeCommonContainer<TActionDvsr> ITypeSetGeneratorItemTypeSetter<TActionDvsr>.GetMainType(TypeInfo info)
        {
            return GetCommonObject(info);
        }

        #endregion

        #region ISetGeneratorWithItemTypesFiller Interface

        /// <summary>
        /// Gives fillers the common object for the index, typed as a setter over TDvsr and the
        /// children strategy.
        /// </summary>
        ISetterWithItemTypes<TDvsr, TChildrenStrategy> ISetGeneratorFiller<TypeInfo, ISetterWithItemTypes<TDvsr, TChildrenStrategy>>.GetSetter(TypeInfo index)
        {
            return GetCommonObject(index);
        }
        #endregion
	}
}
