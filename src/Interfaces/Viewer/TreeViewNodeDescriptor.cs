/*
 * Holds the sorting settings that decide how the children of a tree view node are listed; the
 * value given to the constructor is kept and returned unchanged by Sorting.
 */
using System.Diagnostics;
using Quest.Schema.Common.Interfaces.Viewer.Template;

namespace Quest.Schema.Common.Interfaces.Viewer
{
    /// <summary>
    /// How the children of a node are listed.
    /// </summary>
    public sealed class TreeViewNodeDescriptor
    {
        private readonly SortingSettings m_sorting;

        public TreeViewNodeDescriptor(SortingSettings sorting)
        {
            m_sorting = sorting;
        }

        public SortingSettings Sorting
        {
            [DebuggerStepThrough]
            get { return m_sorting; }
        }
    }
}
