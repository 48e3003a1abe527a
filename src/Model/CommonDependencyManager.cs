using System;
using System.Collections.Generic;
using System.Linq;
using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.Interfaces.Model;
using Quest.Schema.Common.Interfaces.Tree.Search;
using Quest.Shared.Memorizing;

namespace Quest.Schema.Common.Model
{
	/// <summary>
	/// Класс предоставляет методы для получения зависимостей для обьекта в схеме
	/// </summary>
	public class CommonDependencyManager : DependencyManager
	{
		/// <summary>
		/// The model
		/// </summary>
		private readonly ISingleModel m_model;

		/// <summary>
		/// Initializes a new instance of the CommonDependencyManager class.
		/// </summary>
		/// <param name="model">The model.</param>
		/// <exception cref="System.ArgumentNullException">model</exception>
		public CommonDependencyManager(ISingleModel model)
		{
			if (ReferenceEquals(model, null))
			{
				throw new ArgumentNullException("model");
			}
			m_model = model;
		}

		/// <summary>
		/// Метод возвращает все зависимости для указанного обьекта схемы
		/// </summary>
		/// <param name="root">Обьект который является корнем для зависимостей</param>
		/// <param name="modifier">Указывает какие зависимости необходимо искать</param>
		/// <returns>Зависимости обьекта</returns>
		public override IEnumerable<SchemaDependency> GetDependencies(SearchLevels<string> root, DependencyModifiers modifier)
		{
			var obj = m_model.GetObject(root);
			var usedByDependencies = new ObjectCache<SearchLevels<string>, SchemaDependency>(levels => new SchemaDependency(root, levels));
			// The two caches build entries in opposite directions: for used-by the root is the
			// first argument, for uses it is the second.
			var usesDependencies = new ObjectCache<SearchLevels<string>, SchemaDependency>(levels => new SchemaDependency(levels, root));

			FillDependencies(obj, root, usedByDependencies, usesDependencies, modifier);
			// Used-by entries come first in the result, then uses entries.
			return usedByDependencies.Values.Concat(usesDependencies.Values);
		}

		/// <summary>
		/// Признак, что уровень является дочерним
		/// Ветви дочерних уровнвй объединяются
		/// </summary>
		/// <param name="levels">The levels.</param>
		/// <returns>true if the specified levels is child; otherwise, false.</returns>
		protected virtual bool IsChild(SearchLevels<string> levels)
		{
			return m_model.IsChild(levels);
		}

		/// <summary>
		/// Метод возвращает самый старший родительский объект
		/// </summary>
		/// <param name="levels">Путь к объекту</param>
		/// <returns>Самый старший родительский объект</returns>
		protected virtual SearchLevels<string> GetStandaloneObject(SearchLevels<string> levels)
		{
			// Climbs until a level is not a child, so a dependency on a nested member is reported
			// against its top-level owner. Relies on IsChild turning false before the path runs
			// out.
			while (IsChild(levels))
			{
				levels = levels.GetParentLevels();
			}
			return levels;
		}

		/// <summary>
		/// Gets the children.
		/// </summary>
		/// <param name="parent">The parent.</param>
		/// <returns>IEnumerable&lt;IModelObject&gt;.</returns>
		protected virtual IEnumerable<IModelObject> GetChildren(IModelObject parent)
		{
			return parent.GetChildren().Cast<IModelObject>();
		}

		/// <summary>
		/// Add dependence into schema dependence
		/// </summary>
		/// <param name="schemaDependence">Schema dependence.</param>
		/// <param name="dependency">The dependency.</param>
		/// <param name="isUsedBy">UsedBy or Uses</param>
		protected virtual void AddDependence(SchemaDependency schemaDependence, Dependency dependency, bool isUsedBy)
		{
			schemaDependence.Dependencies.Add(dependency);
		}

		/// <summary>
		/// Заполняет зависимости для указанного обьекта схемы
		/// </summary>
		/// <param name="obj">Текущий обьект</param>
		/// <param name="root">Обьект указывающий к чему привязывается зависимость</param>
		/// <param name="usedByDependencies">Зависимости требуемые для представления текущего обьекта</param>
		/// <param name="usesDependencies">Зависимости необходимые для функционирования текущего обьекта</param>
		/// <param name="modifier">Указывает какие зависимости необходимо искать</param>
		private void FillDependencies(IModelObject obj,
			SearchLevels<string> root,
			ObjectCache<SearchLevels<string>, SchemaDependency> usedByDependencies,
			ObjectCache<SearchLevels<string>, SchemaDependency> usesDependencies,
			DependencyModifiers modifier)
		{
			// Each flag is tested on its own, so UsedBy, Uses and Childrens combined gather all
			// three in one pass.
			if ((modifier & DependencyModifiers.UsedBy) == DependencyModifiers.UsedBy)
			{
				foreach (var dependence in obj.GetUsedByDepends())
				{
					var dependenceRoot = GetStandaloneObject(dependence.Target);
					// Dependencies that resolve back to the root itself, such as between two of
					// its own children, are skipped, so only outside objects are reported.
					if (dependenceRoot.Equals(root))
					{
						continue;
					}
					var schemaDependence = usedByDependencies.GetValue(dependenceRoot);
					AddDependence(schemaDependence, dependence, true);
				}
			}
			if ((modifier & DependencyModifiers.Uses) == DependencyModifiers.Uses)
			{
				foreach (var dependence in obj.GetUsesDepends())
				{
					var dependenceRoot = GetStandaloneObject(dependence.Source);
					if (dependenceRoot.Equals(root))
					{
						continue;
					}
					var schemaDependence = usesDependencies.GetValue(dependenceRoot);
					AddDependence(schemaDependence, dependence, false);
				}
			}
			// Children are walked with the same root, so their outside dependencies are merged
			// under the root object rather than under the child.
			if ((modifier & DependencyModifiers.Childrens) == DependencyModifiers.Childrens)
			{
				foreach (var child in GetChildren(obj))
				{
					FillDependencies(child, root, usedByDependencies, usesDependencies, modifier);
				}
			}
		}
	}
}
