using Quest.Schema.Common.Interfaces.Compare;
using Quest.Schema.Common.Interfaces.SyncObjects;

namespace Quest.Schema.Common.Interfaces.Model.Pair.Multi
{
    /// <summary>
    /// Content of a node of a multi-pair view: the statuses for the shown target and for each valid target.
    /// </summary>
    public class MultiPairModelTreeViewNodeContent : PairModelTreeViewNodeContent
    {
        private readonly CompareStatuses[] m_targetStatuses;

        public MultiPairModelTreeViewNodeContent(CompareStatuses status, SyncStatuses syncStatus, bool canCheck, CompareStatuses[] targetStatuses)
            : base(status, syncStatus, canCheck)
        {
            m_targetStatuses = targetStatuses;
        }

        /// <summary>
        /// The status of the object in each valid target, in the order of the target descriptors.
        /// </summary>
        public CompareStatuses[] TargetStatuses
        {
            get { return m_targetStatuses; }
        }
    }
}
