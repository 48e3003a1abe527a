using Quest.Schema.Common.Base;
using Quest.Schema.Common.Interfaces.Actions;
using Quest.Schema.Common.Interfaces.Declarations;
using Quest.Schema.Common.Interfaces.ObjectProperties;
using Quest.Schema.Common.ObjectProperties.Collection.Common;
using Quest.Schema.Common.Types;

namespace Quest.Schema.Common.Actions.Declarations.ActionConverter.Types.Common
{
	/// <summary>
	/// Описание параметров конвертации свойств действия сохранения.
	/// </summary>
	/// <typeparam name="TDvsr">Тип делителя.</typeparam>
	/// <typeparam name="THolderContext">Тип контекста холдера.</typeparam>
	/// <typeparam name="TConvertContext">Тип контекста конвертации.</typeparam>
	public sealed class CommonMainType<TDvsr, THolderContext, TConvertContext>
		: Quest.Schema.Common.Types.Properties.Common.CommonMainType<TDvsr,
		CommonItemType<TDvsr, THolderContext, TConvertContext>,
		Concrete.ItemType<THolderContext, TConvertContext>,
		ICommonProperty<TDvsr, THolderContext, TConvertContext>,
		Concrete.IProperty<THolderContext, TConvertContext>,
		PropertyDeclarationCollection<Concrete.IProperty<THolderContext, TConvertContext>, THolderContext>,
		NullContext>,
		IConvertPropertyMethodSetter<TDvsr, TConvertContext>,
		ISetterWithItemTypes<TDvsr, SavingActionPreHandlingTypedStrategy<THolderContext, TConvertContext>>,
		ISetterWithItemTypes<SavingActionPreHandlingTypedStrategy<THolderContext, TConvertContext>>
		where THolderContext : PropertyHolderContextBase
	{
		/// <summary>
		/// Создает общее свойство для указанного типа значения.
		/// </summary>
		/// <typeparam name="TValue">Тип значения.</typeparam>
		/// <returns>Общее свойство.</returns>
		protected override ICommonProperty<TDvsr, THolderContext, TConvertContext> ProtectedGenerateCommonProperty<TValue>()
		{
			return new CommonProperty<TValue, TDvsr, THolderContext, TConvertContext>();
		}

		/// <summary>
		/// Добавляет метод конвертации свойству маскированных типов.
		/// </summary>
		/// <typeparam name="TValue">Тип значения.</typeparam>
		/// <param name="info">Информация о свойстве.</param>
		/// <param name="method">Метод конвертации.</param>
		/// <param name="itemTypeExtensionMasks">Маски типов</param>
		void IConvertPropertyMethodSetter<TDvsr, TConvertContext>.SetValue<TValue>(PropertyInfo<TValue> info,
			SavingActionPropertyPreHandling<TValue, TConvertContext> method, params int[] itemTypeExtensionMasks)
		{
			foreach (ICommonProperty<TDvsr, THolderContext, TConvertContext> property in GetProperties(Condition, info, itemTypeExtensionMasks))
			{
				property.AddConvert(method);
			}
		}

		/// <summary>
		/// Добавляет метод конвертации свойству маскированных типов по условию.
		/// </summary>
		/// <typeparam name="TValue">Тип значения.</typeparam>
		/// <param name="condition">Условие по которому происходит изменение параметров описания.</param>
		/// <param name="info">Информация о свойстве.</param>
		/// <param name="method">Метод конвертации.</param>
		/// <param name="itemTypeExtensionMasks">Маски типов</param>
		void IConvertPropertyMethodSetter<TDvsr, TConvertContext>.SetValue<TValue>(Condition<TDvsr> condition, PropertyInfo<TValue> info,
			SavingActionPropertyPreHandling<TValue, TConvertContext> method, params int[] itemTypeExtensionMasks)
		{
			foreach (ICommonProperty<TDvsr, THolderContext, TConvertContext> property in GetProperties(condition, info, itemTypeExtensionMasks))
			{
				property.AddConvert(condition, method);
			}
		}

		/// <summary>
		/// Устанавливает значение маскированным типам
		/// </summary>
		/// <param name="value">Значение</param>
		/// <param name="itemTypeMasks">Маски типов</param>
		public void SetValue(SavingActionPreHandlingTypedStrategy<THolderContext, TConvertContext> value, params int[] itemTypeMasks)
		{
			foreach (ISetter<TDvsr, SavingActionPreHandlingTypedStrategy<THolderContext, TConvertContext>> type in GetItemTypesByMask(Condition, itemTypeMasks))
			{
				type.SetValue(value);
			}
		}

		/// <summary>
		/// Устанавливает значение маскированным типам
		/// </summary>
		/// <param name="condition">Условие по которому происходит изменение параметров описания.</param>
		/// <param name="value">Значение</param>
		/// <param name="itemTypeExtensionMasks">Маски типов</param>
		void ISetterWithItemTypes<TDvsr, SavingActionPreHandlingTypedStrategy<THolderContext, TConvertContext>>.SetValue(Condition<TDvsr> condition,
			SavingActionPreHandlingTypedStrategy<THolderContext, TConvertContext> value, params int[] itemTypeExtensionMasks)
		{
			foreach (ISetter<TDvsr, SavingActionPreHandlingTypedStrategy<THolderContext, TConvertContext>> type in GetItemTypesByMask(condition, itemTypeExtensionMasks))
			{
				type.SetValue(condition, value);
			}
		}
	}
}
