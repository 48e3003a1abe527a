using System;
using Quest.Schema.Common.Interfaces.Tree;
using Quest.Schema.Common.Interfaces.Tree.Search;
using Quest.Schema.Common.Interfaces.Types;
using Quest.Schema.Common.Interfaces.Viewer;
using Quest.Schema.Common.Interfaces.Viewer.Template;
using Quest.Schema.Common.Tree.Base;

namespace Quest.Schema.Common.Tree.Viewer
{
	/// <summary>
	/// The controller generates a view content for the specified element of the tree for the specified template
	/// </summary>
	/// <typeparam name="TIndex">The type of the index.</typeparam>
	/// <typeparam name="TType">The type of the t type.</typeparam>
	/// <typeparam name="TContent">The type of the content.</typeparam>
	/// <typeparam name="TViewContent">The type of the view content.</typeparam>
	/// <typeparam name="TNodeOverviewContent">Тип содержимого подробной информации для дерева.</typeparam>
	public abstract class TreeViewContentNodeControllerBase<TIndex, TType, TContent, TViewContent, TNodeOverviewContent>
		where TIndex : IEquatable<TIndex>
		where TType : ITreeType
		where TContent : ItemContent<TIndex>
		where TViewContent : ViewNodeContent
		where TNodeOverviewContent : ViewNodeOverviewContent
	{
		/// <summary>
		/// Gets or sets the argument.
		/// </summary>
		/// <value>The argument.</value>
		/// <remarks>
		/// The assigned value will be propagated to all new elements of the view tree.
		/// </remarks>
		public object Argument { get; set; }

		/// <summary>
		/// The method gets a representation of the contents of the tree element
		/// </summary>
		/// <param name="item">The item.</param>
		/// <param name="itemSearchLevels">The item search levels.</param>
		/// <param name="parent">The levels of the parent element.</param>
		/// <param name="customLoad">The custom load. Allows load some additional data.</param>
		/// <returns>The view of content for the specified element</returns>
		/// <remarks>It is guaranteed that executes for all items corresponding to the template</remarks>
		public abstract TViewContent GetItemContent(Item<TIndex, TType, TContent> item, SearchLevels<TIndex> itemSearchLevels,
			SearchLevels<TIndex> parent, byte customLoad);

		/// <summary>
		/// Gets the representation content of a template folder
		/// </summary>
		/// <param name="parentItem">The tree's element corresponds the folder template item.</param>
		/// <param name="folder">The folder template item.</param>
		/// <param name="context">The generation context</param>
		/// <returns>TViewContent.</returns>
		/// <remarks>Executes, if the folder template item has no any items after analyzing</remarks>
		public abstract TViewContent GetFolderContent(Item<TIndex, TType, TContent> parentItem, TemplateFolder folder, ContentGenerationContext<TIndex, TType, TContent> context);

		/// <summary>
		/// Получить подробную информация по указанному элементу.
		/// </summary>
		/// <param name="item">Элемент дерева.</param>
		/// <returns>Подробная информация.</returns>
		public abstract TNodeOverviewContent GetItemOverviewContent(Item<TIndex, TType, TContent> item);

		/// <summary>
		/// Метод получения подробной информации о папке.
		/// </summary>
		/// <param name="parentItem">Элемент дерева.</param>
		/// <param name="folder">Папка.</param>
		/// <param name="context">Контекст генерации содержимого</param>
		/// <returns>Подробная информация.</returns>
		public abstract TNodeOverviewContent GetFolderOverviewContent(Item<TIndex, TType, TContent> parentItem,
			TemplateFolder folder, ContentGenerationContext<TIndex, TType, TContent> context);
	}
}
