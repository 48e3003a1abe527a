using System.Diagnostics;

namespace Quest.Schema.Common.Interfaces.Viewer
{
    /// <summary>
    /// Base of the content shown for a tree view node.
    /// </summary>
    public abstract class ViewNodeContent
    {
        private string m_name;

        /// <summary>
        /// Name of the node, set by the view.
        /// </summary>
        public string Name
        {
            [DebuggerStepThrough]
            get { return m_name; }
        }

        public static void SetNodeName(ViewNodeContent content, string name)
        {
            content.m_name = name;
        }
    }

    /// <summary>
    /// Base of the detailed information shown for a tree view node.
    /// </summary>
    public abstract class ViewNodeOverviewContent
    {
    }
}
