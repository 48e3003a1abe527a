/*
 * Declares a per-divisor item type for the action converter that collects saving pre-handling
 * strategies, with or without conditions, through its ISetter implementation. When a concrete
 * ItemType is built for a set of divisors, CustomInitialize first runs the base initialization. It
 * then hands the concrete object the first strategy that matches those divisors, so strategies
 * must be registered before initialization.
 */
using Quest.Schema.Common.Actions.Declarations.ActionConverter.Types.Concrete;
using Quest.Schema.Common.Base;
using Quest.Schema.Common.Interfaces.Declarations;
using Quest.Schema.Common.Interfaces.Declarations.Base;
using Quest.Schema.Common.ObjectProperties.Collection.Common;
using Quest.Schema.Common.Types.Properties.Common;

namespace Quest.Schema.Common.Actions.Declarations.ActionConverter.Types.Common
{
	public sealed class CommonItemType<TDvsr, THolderContext, TConvertContext> 
		: Quest.Schema.Common.Types.Properties.Common.CommonItemType<TDvsr, Concrete.ItemType<THolderContext, TConvertContext>, ICommonProperty<TDvsr, THolderContext, TConvertContext>, IProperty<THolderContext, TConvertContext>, PropertyDeclarationCollection<IProperty<THolderContext, TConvertContext>, THolderContext>, NullContext>,
		ISetter<TDvsr, SavingActionPreHandlingTypedStrategy<THolderContext, TConvertContext>>
		where THolderContext : Interfaces.ObjectProperties.PropertyHolderContextBase
	{
		/// <summary>
		/// Holds the registered strategies; each SetValue call adds an entry to this collection
		/// rather than overwriting a single field.
		/// </summary>
		private readonly CommonContentCollection<TDvsr, SavingActionPreHandlingTypedStrategy<THolderContext, TConvertContext>> m_handlingStrategies;

		public CommonItemType()
		{
			m_handlingStrategies = new CommonContentCollection<TDvsr, SavingActionPreHandlingTypedStrategy<THolderContext, TConvertContext>>(this, true);
		}

		#region Члены ISetter<TDvsr,SavingActionPreHandlingTypedStrategy<THolderContext,TConvertContext>>

		void ISetter<TDvsr, SavingActionPreHandlingTypedStrategy<THolderContext, TConvertContext>>.SetValue(SavingActionPreHandlingTypedStrategy<THolderContext, TConvertContext> value)
		{
			m_handlingStrategies.Add(value);
		}

		void ISetter<TDvsr, SavingActionPreHandlingTypedStrategy<THolderContext, TConvertContext>>.SetValue(Interfaces.Declarations.Condition<TDvsr> condition, SavingActionPreHandlingTypedStrategy<THolderContext, TConvertContext> value)
		{
			m_handlingStrategies.Add(condition, value);
		}
		#endregion

		protected override void CustomInitialize(Concrete.ItemType<THolderContext, TConvertContext> concreteObj, Quest.Schema.Common.Types.WithItemTypes.ItemTypeContext<IPropertyMainType<IProperty<THolderContext, TConvertContext>>, NullContext> context, TDvsr[] divisors)
		{
			// Runs the base chain first, which sets the main type and the concrete properties on
			// concreteObj before the strategy is attached.
			base.CustomInitialize(concreteObj, context, divisors);
			// Whatever the lookup yields goes to SetHandlingStrategy, including null when nothing
			// matches, and that method substitutes the default strategy for null.
			concreteObj.SetHandlingStrategy(m_handlingStrategies.GetFirstConcreteForDivisor(divisors));
		}

	}
}
