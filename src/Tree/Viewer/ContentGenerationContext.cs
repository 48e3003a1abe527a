using System;
using System.Collections.Generic;
using Quest.Schema.Common.Interfaces.Tree;
using Quest.Schema.Common.Interfaces.Types;
using Quest.Schema.Common.Interfaces.Viewer.Template;
using Quest.Schema.Common.Tree.Base;

namespace Quest.Schema.Common.Tree.Viewer
{
	/// <summary>
	/// The content generation context
	/// </summary>
	public sealed class ContentGenerationContext<TIndex, TType, TContent>
		where TIndex : IEquatable<TIndex>
		where TType : ITreeType
		where TContent : ItemContent<TIndex>
	{
		/// <summary>
		/// The m custom load controller
		/// </summary>
		private readonly TreeViewCustomLoadController<TIndex, TType, TContent> m_customLoadController;

		/// <summary>
		/// Initializes a new instance of the ContentGenerationContext class.
		/// </summary>
		/// <param name="customLoadController">The custom load controller.</param>
		public ContentGenerationContext(TreeViewCustomLoadController<TIndex, TType, TContent> customLoadController)
		{
			m_customLoadController = customLoadController;
		}

		/// <summary>
		/// Gets all possible items for the specified point using the template element
		/// </summary>
		/// <param name="item">The item.</param>
		/// <param name="templateItemBase">The template item base.</param>
		/// <returns>IEnumerable&lt;Item&lt;TIndex, TType, TContent&gt;&gt;.</returns>
		public IEnumerable<Item<TIndex, TType, TContent>> GetAllItems(Item<TIndex, TType, TContent> item, TemplateItemBase templateItemBase)
		{
			// Lazy: nothing is read until enumerated, and each enumeration repeats the walk.
			// Output order is children for each listed index, then custom loads, then folders.
			// Folders add no item of their own; their contents are flattened into this sequence.
			foreach (var index in templateItemBase.ItemsIndexes)
			{
				foreach (var _item in item.Children.GetItems(index))
				{
					yield return _item;
				}
			}
			foreach (var customLoad in templateItemBase.CustomLoads)
			{
				foreach (var _item in m_customLoadController.GetItems(item, (byte) customLoad))
				{
					yield return _item;
				}
			}
			foreach (var folder in templateItemBase.Folders)
			{
				// Recursion keeps the same parent item, so a nested folder's indexes still select
				// that item's children.
				foreach (var _item in GetAllItems(item, folder))
				{
					yield return _item;
				}
			}
		}
	}
}
