using System;
using System.Diagnostics;
using Quest.Schema.Common.Interfaces.Declarations;
using Quest.Schema.Common.Interfaces.ObjectProperties;
using Quest.Schema.Common.ObjectProperties.Collection.Common;
using Quest.Schema.Common.ObjectProperties.Properties.BaseForModelAndActions;
using Quest.Schema.Common.ObjectProperties.Properties.Common;
using Quest.Schema.Common.Types;
using Quest.Schema.Common.Types.Interfaces.Types;

namespace Quest.Schema.Common.Actions.Declarations.Base.Common
{
	/// <summary>
	/// Описание параметров типов действия каждого свойства.
	/// </summary>
	/// <typeparam name="TDvsr">Тип делителя.</typeparam>
	/// <typeparam name="TActionDvsr">Тип делителя действия.</typeparam>
	/// <typeparam name="TICommonProperty">Тип общего свойства.</typeparam>
	/// <typeparam name="TIProperty">Тип свойства.</typeparam>
	/// <typeparam name="THolderContext">The type of the t holder context.</typeparam>
	/// <typeparam name="TChildrenStrategy">The type of the t children strategy.</typeparam>
	public abstract class CommonMainType<TDvsr, TActionDvsr, TICommonProperty, TIProperty, THolderContext, TChildrenStrategy>
		: Quest.Schema.Common.Types.Properties.Common.CommonMainType<TDvsr, CommonItemType<TDvsr, TICommonProperty, TIProperty, THolderContext, TChildrenStrategy>,
		Concrete.ItemType<TIProperty, THolderContext, TChildrenStrategy>,
		TICommonProperty,
		TIProperty,
		PropertyDeclarationCollection<TIProperty, THolderContext>,
		BaseActionContext>,
		IItemTypeCommonContainer<TActionDvsr>,
		IItemTypeContainer,
		ISetterWithItemTypes<TDvsr, TChildrenStrategy>,
		ISetterWithItemTypes<TChildrenStrategy>
		where TICommonProperty : ICommonProperty<TDvsr, TIProperty, BaseActionContext>
		where TIProperty : IPropertyDeclaration<THolderContext>
		where THolderContext : PropertyHolderContextBase
	{
		/// <summary>
		/// Добавление нового типа по условию
		/// </summary>
		/// <param name="condition">Условие, по которому добавляется тип</param>
		/// <param name="extension">Добавляемый тип</param>
		public abstract void AddItemType(Condition<TActionDvsr> condition, int extension);

		/// <summary>
		/// Контекст, указывающий откуда берутся параметры действия заменив заньчения полученные с предыдущего шага
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private BaseActionContext m_context;

		/// <summary>
		/// Контекст, указывающий откуда берутся параметры действия заменив заньчения полученные с предыдущего шага
		/// </summary>
		protected BaseActionContext Context { [DebuggerStepThrough] get { return m_context; } }

		/// <summary>
		/// Индекс, что в данном обекте нужен контекст для работы
		/// </summary>
		protected internal override bool NeedContext { [DebuggerStepThrough]get { return true; } }

		/// <summary>
		/// Проинициализировать контекст, указывающий откуда берутся параметры действия заменив заньчения полученные с предыдущего шага
		/// </summary>
		/// <param name="context">Контекст действия</param>
		protected internal override void SetContext(BaseActionContext context)
		{
			// The context is stored as given, and null is not rejected.
			m_context = context;
		}

		/// <summary>
		/// Добавление нового типа
		/// </summary>
		/// <param name="itemType">Добавляемый тип</param>
		public void AddItemType(int itemType)
		{
			// Forwards to the base overload that takes no condition. The abstract overload above,
			// which takes a condition, is left to derived types.
			base.AddItemType(itemType);
		}
		/// <summary>
		/// Добавление нового типа
		/// </summary>
		/// <param name="condition">Условия по которому добавляется тип</param>
		/// <param name="itemType">Добавляемый тип</param>
		protected void AddItemTypeInternal(Condition<TDvsr> condition, int itemType)
		{
			((IItemTypeCommonContainer<TDvsr>) this).AddItemType(condition, itemType);
		}

		#region ISetter

		/// <summary>
		/// Устанавливает значение маскированным типам
		/// </summary>
		/// <param name="value">Значение</param>
		/// <param name="itemTypeMasks">Маски типов</param>
		/// <exception cref="System.ApplicationException">No one item type was be changed</exception>
		public void SetValue(TChildrenStrategy value, params int[] itemTypeMasks)
		{
			var anyAdd = false;
			// Item types are selected under this object's own Condition. Each selected type then
			// registers the strategy under its own Condition.
			foreach (var type in GetItemTypesByMask(Condition, itemTypeMasks))
			{
				anyAdd = true;
				type.SetChildrenStrategy(value);
			}

			// If no item type matches the masks, this throws instead of doing nothing. When it
			// throws, nothing has been changed, because any match clears the flag.
			if (!anyAdd)
			{
				throw new ApplicationException("No one item type was be changed");
			}
		}

		/// <summary>
		/// Устанавливает значение маскированным типам
		/// </summary>
		/// <param name="condition">Условие по которому происходит изменение параметров описания.</param>
		/// <param name="value">Значение</param>
		/// <param name="itemTypeExtensionMasks">Маски типов</param>
		void ISetterWithItemTypes<TDvsr, TChildrenStrategy>.SetValue(Condition<TDvsr> condition, TChildrenStrategy value,
			params int[] itemTypeExtensionMasks)
		{
			var anyAdd = false;
			// The caller's condition both selects the item types and is recorded with the strategy
			// on each of them.
			foreach (var type in GetItemTypesByMask(condition, itemTypeExtensionMasks))
			{
				anyAdd = true;
				type.SetChildrenStrategy(condition, value);
			}

			// As in SetValue, an empty match throws, and in that case no item type has been
			// touched.
			if (!anyAdd)
			{
				throw new ApplicationException("No one item type was be changed");
			}
		}

		#endregion ISetter
	}
}
