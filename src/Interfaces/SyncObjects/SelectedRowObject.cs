using Quest.Schema.Common.Interfaces.Viewer;

namespace Quest.Schema.Common.Interfaces.SyncObjects
{
    /// <summary>
    /// A row of the object list: a view node, its content and whether the row is selected.
    /// </summary>
    public sealed class SelectedRowObject<TContent>
        where TContent : ViewNodeContent
    {
        private readonly TreeViewNode<string> m_node;
        private readonly TContent m_content;

        public SelectedRowObject(TreeViewNode<string> node, TContent content)
            : this(node, content, false)
        {
        }

        public SelectedRowObject(TreeViewNode<string> node, TContent content, bool selected)
        {
            m_node = node;
            m_content = content;
            Selected = selected;
        }

        public TreeViewNode<string> Node
        {
            get { return m_node; }
        }

        public TContent Content
        {
            get { return m_content; }
        }

        public bool Selected { get; set; }
    }
}
