using System.Collections.Generic;
using System.Diagnostics;

namespace Quest.Schema.Common.Interfaces.Viewer.Template
{
    /// <summary>
    /// Settings of a template used where an element has none of its own.
    /// </summary>
    public sealed class TemplateSettings
    {
        private readonly SortingSettings m_sorting;

        public TemplateSettings(SortingSettings sorting)
        {
            m_sorting = sorting;
        }

        public SortingSettings Sorting
        {
            [DebuggerStepThrough]
            get { return m_sorting; }
        }
    }

    /// <summary>
    /// Tree view template: the element of each object type and of its folders.
    /// </summary>
    public sealed class TreeViewTemplate
    {
        private readonly TemplateSettings m_defaultSettings;
        private readonly Dictionary<KeyValuePair<int, int>, TemplateItemBase> m_items;

        public TreeViewTemplate(TemplateSettings defaultSettings, IEnumerable<TemplateItem> items)
        {
            m_defaultSettings = defaultSettings;
            m_items = new Dictionary<KeyValuePair<int, int>, TemplateItemBase>();
            foreach (var item in items)
            {
                m_items.Add(new KeyValuePair<int, int>(item.TypeIndex, -1), item);
                AddFolders(item.TypeIndex, item);
            }
        }

        public TemplateSettings DefaultSettings
        {
            [DebuggerStepThrough]
            get { return m_defaultSettings; }
        }

        /// <summary>
        /// Gets the element of the type (<paramref name="folderId"/> = -1) or of one of its folders.
        /// </summary>
        public bool TryGetItem(int typeIndex, int folderId, out TemplateItemBase item)
        {
            return m_items.TryGetValue(new KeyValuePair<int, int>(typeIndex, folderId), out item);
        }

        private void AddFolders(int typeIndex, TemplateItemBase item)
        {
            foreach (var folder in item.Folders)
            {
                m_items.Add(new KeyValuePair<int, int>(typeIndex, folder.Id), folder);
                AddFolders(typeIndex, folder);
            }
        }
    }
}
