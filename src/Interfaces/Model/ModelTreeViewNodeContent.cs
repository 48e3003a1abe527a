using Quest.Schema.Common.Interfaces.Viewer;

namespace Quest.Schema.Common.Interfaces.Model
{
    /// <summary>
    /// Content of a node of a model's view.
    /// </summary>
    public class ModelTreeViewNodeContent : ViewNodeContent
    {
        private readonly int m_typeIndex;

        public ModelTreeViewNodeContent(int typeIndex)
        {
            m_typeIndex = typeIndex;
        }

        /// <summary>
        /// Type of the object (of the folder's owner for a folder).
        /// </summary>
        public int TypeIndex
        {
            get { return m_typeIndex; }
        }
    }

    /// <summary>
    /// Details of a node of a model's view: the object it shows (null for a folder).
    /// </summary>
    public class ModelTreeViewNodeOverviewContent : ViewNodeOverviewContent
    {
        private readonly IPropertyHolder m_holder;

        public ModelTreeViewNodeOverviewContent(IPropertyHolder holder)
        {
            m_holder = holder;
        }

        public IPropertyHolder Holder
        {
            get { return m_holder; }
        }
    }
}
