using Quest.Schema.Common.Interfaces.ObjectProperties;
using Quest.Schema.Common.ObjectProperties.Collection.Common;
using Quest.Schema.Common.ObjectProperties.Properties.BaseForModelAndActions;
using System.Diagnostics;

namespace Quest.Schema.Common.Actions.Declarations.Base.Concrete
{

	/// <summary>
	/// Тип элемента описания действия.
	/// </summary>
	/// <typeparam name="TProperty">Тип свойства.</typeparam>
	/// <typeparam name="THolderContext">The type of the h context.</typeparam>
	/// <typeparam name="TChildrenStrategy">The type of the t children strategy.</typeparam>
	public class ItemType<TProperty, THolderContext, TChildrenStrategy>
		: Quest.Schema.Common.Types.Properties.Common.ItemType<TProperty, PropertyDeclarationCollection<TProperty, THolderContext>>
		where TProperty : IPropertyDeclaration<THolderContext>
		where THolderContext : PropertyHolderContextBase
	{
		/// <summary>
		/// Стратегия конвертации дочерних элементов.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private TChildrenStrategy m_childrenStrategy;

		#region ChangeCoverageProvider
		/// <summary>
		/// Признак инциализированности метода конвертации дочерних элементов.
		/// </summary>
		/// <returns>True если инициализирован, false если он не инициализирован и  для него необходимо применить значение по умолчанию из типа описания (Main)</returns>
		public bool HasChildrenStrategy { [DebuggerStepThrough]get { return !ReferenceEquals(m_childrenStrategy, null); } }

		/// <summary>
		/// Доступ к методу конвертации дочерних элементов.
		/// </summary>
		/// <returns>Стратегия конвертации дочерних элементов.</returns>
		public TChildrenStrategy ChildrenStrategy { [DebuggerStepThrough]get { return m_childrenStrategy; } }
		#endregion
		/// <summary>
		/// Устанавливает стратегию 
		/// </summary>
		/// <param name="strategy">Стратегия конвертации дочерних элементов.</param>
		internal void InitializeChildrenStrategy(TChildrenStrategy strategy)
		{
			// Overwrites any earlier strategy, and repeated calls are not guarded. Passing null
			// clears it, so HasChildrenStrategy turns false again. When TChildrenStrategy is a
			// non-nullable value type, HasChildrenStrategy boxes the field and is always true,
			// even before this is called.
			m_childrenStrategy = strategy;
		}
	}
}
