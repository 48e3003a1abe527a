using System;
using System.Diagnostics;
using Quest.Schema.Common.Interfaces.Tree.Search;

namespace Quest.Schema.Common.Interfaces.Viewer
{
    [Flags]
    public enum TreeViewNodeFlags : byte
    {
        None = 0,
        HasChildren = 1,
        Fake = 2
    }

    /// <summary>
    /// Node of a tree view: an object (by its path) or a template folder under it.
    /// </summary>
    [DebuggerDisplay("{Levels} Folder:{FolderId}")]
    public sealed class TreeViewNode<TIndex>
    {
        private readonly SearchLevels<TIndex> m_levels;
        private readonly int m_folderId;
        private readonly TreeViewNodeFlags m_flags;
        private readonly byte m_customLoad;

        public TreeViewNode(SearchLevels<TIndex> levels, int folderId, TreeViewNodeFlags flags, byte load = 0)
        {
            m_levels = levels;
            m_folderId = folderId;
            m_flags = flags;
            m_customLoad = load;
        }

        /// <summary>
        /// Path of the object (of the folder's owner for a folder).
        /// </summary>
        public SearchLevels<TIndex> Levels
        {
            [DebuggerStepThrough]
            get { return m_levels; }
        }

        /// <summary>
        /// Template folder id, -1 for an object.
        /// </summary>
        public int FolderId
        {
            [DebuggerStepThrough]
            get { return m_folderId; }
        }

        public bool IsFolder
        {
            get { return m_folderId != -1; }
        }

        public bool HasChildren
        {
            get { return (m_flags & TreeViewNodeFlags.HasChildren) != 0; }
        }

        public bool IsFake
        {
            get { return (m_flags & TreeViewNodeFlags.Fake) != 0; }
        }

        /// <summary>
        /// Custom load that gave the object, 0 if none.
        /// </summary>
        public byte CustomLoad
        {
            [DebuggerStepThrough]
            get { return m_customLoad; }
        }
    }
}
