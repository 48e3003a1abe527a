/*
 * Models a tree view template as nested elements. A TemplateItem is keyed by an object type index,
 * and a TemplateFolder by an id and a name. Each element lists the items indexes and custom loads
 * to show beneath it, plus its own child folders, so folders can nest to any depth. Sorting is
 * optional per element: a null value makes HasSorting false, and the template's default order
 * applies. All lists are stored as given, not copied.
 */
using System.Collections.Generic;
using System.Diagnostics;

namespace Quest.Schema.Common.Interfaces.Viewer.Template
{
    /// <summary>
    /// Element of a tree view template: which children it shows (items, custom loads, folders) and their order.
    /// </summary>
    public abstract class TemplateItemBase
    {
        private readonly IList<ItemsIndex> m_itemsIndexes;
        private readonly IList<int> m_customLoads;
        private readonly IList<TemplateFolder> m_folders;
        private readonly SortingSettings m_sorting;

        /// <summary>
        /// No argument is checked here, so a null list is kept and later returned as null by its
        /// property.
        /// </summary>
        protected TemplateItemBase(IList<ItemsIndex> itemsIndexes, IList<int> customLoads, IList<TemplateFolder> folders, SortingSettings sorting)
        {
            m_itemsIndexes = itemsIndexes;
            m_customLoads = customLoads;
            m_folders = folders;
            m_sorting = sorting;
        }

        /// <summary>
        /// Exposed as IEnumerable, so callers cannot index or add through this property even though
        /// the stored value is an IList.
        /// </summary>
        public IEnumerable<ItemsIndex> ItemsIndexes
        {
            [DebuggerStepThrough]
            get { return m_itemsIndexes; }
        }

        /// <summary>
        /// Unlike ItemsIndexes and Folders, the custom loads are handed out as the stored IList
        /// itself.
        /// </summary>
        public IList<int> CustomLoads
        {
            [DebuggerStepThrough]
            get { return m_customLoads; }
        }

        public IEnumerable<TemplateFolder> Folders
        {
            [DebuggerStepThrough]
            get { return m_folders; }
        }

        /// <summary>
        /// The element has its own sorting (else the template default is used).
        /// </summary>
        public bool HasSorting
        {
            get { return m_sorting != null; }
        }

        public SortingSettings Sorting
        {
            [DebuggerStepThrough]
            get { return m_sorting; }
        }
    }

    /// <summary>
    /// Template element of an object type.
    /// </summary>
    public sealed class TemplateItem : TemplateItemBase
    {
        /// <summary>
        /// Type index of the object type this element applies to.
        /// </summary>
        private readonly int m_typeIndex;

        /// <summary>
        /// sorting defaults to null, so an element built without it has HasSorting false and falls
        /// back to the template default.
        /// </summary>
        public TemplateItem(int typeIndex, IList<ItemsIndex> itemsIndexes, IList<int> customLoads, IList<TemplateFolder> folders, SortingSettings sorting = null)
            : base(itemsIndexes, customLoads, folders, sorting)
        {
            m_typeIndex = typeIndex;
        }

        public int TypeIndex
        {
            [DebuggerStepThrough]
            get { return m_typeIndex; }
        }
    }

    /// <summary>
    /// Named folder of a template element.
    /// </summary>
    public sealed class TemplateFolder : TemplateItemBase
    {
        private readonly int m_id;
        private readonly string m_name;

        /// <summary>
        /// Folders take the same content arguments as items, so a folder can hold its own items
        /// indexes, custom loads and nested folders.
        /// </summary>
        public TemplateFolder(int id, string name, IList<ItemsIndex> itemsIndexes, IList<int> customLoads, IList<TemplateFolder> folders, SortingSettings sorting = null)
            : base(itemsIndexes, customLoads, folders, sorting)
        {
            m_id = id;
            m_name = name;
        }

        /// <summary>
        /// Numeric identifier of the folder, stored apart from its display name.
        /// </summary>
        public int Id
        {
            [DebuggerStepThrough]
            get { return m_id; }
        }

        public string Name
        {
            [DebuggerStepThrough]
            get { return m_name; }
        }
    }
}
