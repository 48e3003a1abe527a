using Quest.Schema.Common.Interfaces.Compare;
using Quest.Schema.Common.Interfaces.SyncObjects;
using Quest.Schema.Common.Interfaces.Viewer;

namespace Quest.Schema.Common.Interfaces.Model.Pair
{
    /// <summary>
    /// Content of a node of a pair view: how the object compares and whether it is synchronized.
    /// </summary>
    public class PairModelTreeViewNodeContent : ViewNodeContent
    {
        private readonly CompareStatuses m_status;
        private readonly SyncStatuses m_syncStatus;
        private readonly bool m_canCheck;

        public PairModelTreeViewNodeContent(CompareStatuses status, SyncStatuses syncStatus, bool canCheck)
        {
            m_status = status;
            m_syncStatus = syncStatus;
            m_canCheck = canCheck;
        }

        public CompareStatuses Status
        {
            get { return m_status; }
        }

        public SyncStatuses SyncStatus
        {
            get { return m_syncStatus; }
        }

        /// <summary>
        /// Whether the user can select the object for synchronization.
        /// </summary>
        public bool CanCheck
        {
            get { return m_canCheck; }
        }
    }

    /// <summary>
    /// Details of a node of a pair view: the object on each side (null for a folder or a missing side).
    /// </summary>
    public class PairModelTreeViewNodeOverviewContent : ViewNodeOverviewContent
    {
        private readonly IPropertyHolder m_source;
        private readonly IPropertyHolder m_target;

        public PairModelTreeViewNodeOverviewContent(IPropertyHolder source, IPropertyHolder target)
        {
            m_source = source;
            m_target = target;
        }

        public IPropertyHolder Source
        {
            get { return m_source; }
        }

        public IPropertyHolder Target
        {
            get { return m_target; }
        }
    }
}
