/*
 * Holds the sort order of a template element's children: one direction for items, one for folders,
 * and whether folders come before or after the items. All three values are fixed in the
 * constructor, and the class offers no way to change them.
 */
using System.Diagnostics;

namespace Quest.Schema.Common.Interfaces.Viewer.Template
{
    /// <summary>
    /// None is 0, the default value of any field of this enum that is never assigned.
    /// </summary>
    public enum SortDirections : byte
    {
        None,
        Up,
        Down
    }

    public enum FolderPositions : byte
    {
        /// <summary>
        /// Before is 0, so a default FolderPositions value places folders ahead of the items.
        /// </summary>
        Before,
        After
    }

    /// <summary>
    /// Order of the children of a template element: items and folders sorted by name, folders before or after the items.
    /// </summary>
    public sealed class SortingSettings
    {
        /// <summary>
        /// Direction applied to the item children only; folders follow m_foldersSorting.
        /// </summary>
        private readonly SortDirections m_itemsSorting;
        private readonly SortDirections m_foldersSorting;
        private readonly FolderPositions m_foldersPosition;

        public SortingSettings(SortDirections itemsSorting, SortDirections foldersSorting, FolderPositions foldersPosition)
        {
            m_itemsSorting = itemsSorting;
            m_foldersSorting = foldersSorting;
            m_foldersPosition = foldersPosition;
        }

        public SortDirections ItemsSorting
        {
            [DebuggerStepThrough]
            get { return m_itemsSorting; }
        }

        public SortDirections FoldersSorting
        {
            [DebuggerStepThrough]
            get { return m_foldersSorting; }
        }

        public FolderPositions FoldersPosition
        {
            [DebuggerStepThrough]
            get { return m_foldersPosition; }
        }
    }
}
