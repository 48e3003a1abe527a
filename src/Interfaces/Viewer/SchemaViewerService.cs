using Quest.Schema.Common.Interfaces.Viewer.Template;

namespace Quest.Schema.Common.Interfaces.Viewer
{
    /// <summary>
    /// The templates a platform's views use when the caller sets none.
    /// </summary>
    public sealed class DefaultTreeViewTemplates
    {
        private readonly TreeViewTemplate m_depends;

        public DefaultTreeViewTemplates(TreeViewTemplate depends)
        {
            m_depends = depends;
        }

        /// <summary>
        /// The template of the dependencies views.
        /// </summary>
        public TreeViewTemplate Depends
        {
            get { return m_depends; }
        }
    }

    /// <summary>
    /// The viewer service of a platform.
    /// </summary>
    public class SchemaViewerService : GlobalService
    {
        private readonly DefaultTreeViewTemplates m_defaultTemplates;

        public SchemaViewerService(DefaultTreeViewTemplates defaultTemplates)
        {
            m_defaultTemplates = defaultTemplates;
        }

        public DefaultTreeViewTemplates DefaultTemplates
        {
            get { return m_defaultTemplates; }
        }
    }
}
