/*
 * Concrete action-converter item type that carries one saving pre-handling strategy and runs it
 * when an action is saved. The strategy starts as the default and is replaced by
 * SetHandlingStrategy while the owning common item type initializes this object.
 */
using Quest.Schema.Common.Interfaces.Actions;
using Quest.Schema.Common.ObjectProperties.Collection.Common;
using Quest.Schema.Common.Types.Properties.Common;

namespace Quest.Schema.Common.Actions.Declarations.ActionConverter.Types.Concrete
{
	public sealed class ItemType<THolderContext, TConvertContext>
		: Quest.Schema.Common.Types.Properties.Common.ItemType<IProperty<THolderContext, TConvertContext>, PropertyDeclarationCollection<IProperty<THolderContext, TConvertContext>, THolderContext>>
		where THolderContext : Interfaces.ObjectProperties.PropertyHolderContextBase
	{
		private SavingActionPreHandlingTypedStrategy<THolderContext, TConvertContext> m_handlingStrategy;

		public ItemType()
		{
			m_handlingStrategy = new SavingActionPreHandlingTypedStrategy<THolderContext, TConvertContext>(HandlingTypeStrategies<THolderContext, TConvertContext>.Default);
		}

		/// <summary>Метод-расширение для обработки сохранения ItemType*Action, который устанавливается во время Initialize</summary>
		public SavingActionStatuses HandlingStrategy(IActionEdit actionEdit, TConvertContext context)
		{
			// The argument must be a DDLPropActionEdit, or the cast throws InvalidCastException
			// before the strategy runs; the strategy receives this item type as its first
			// argument.
			return m_handlingStrategy(this, (DDLPropActionEdit)actionEdit, context);
		}

		internal void SetHandlingStrategy(SavingActionPreHandlingTypedStrategy<THolderContext, TConvertContext> method)
		{
			m_handlingStrategy = method ?? new SavingActionPreHandlingTypedStrategy<THolderContext, TConvertContext>(HandlingTypeStrategies<THolderContext, TConvertContext>.Default);
		}
	}
}
