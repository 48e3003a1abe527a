/*
 * Tree item content with string data that records an order index, which reads -1 until
 * SetOrderIndex stores one.
 */
using System.Diagnostics;
using Quest.Schema.Common.Interfaces.Tree;

namespace Quest.Schema.Common.Tree.ObjectTree
{
    public class ObjectTreeContent : ItemContent<string>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int m_orderIndex = -1;
        public int OrderIndex
        {
            [DebuggerStepThrough]
            get { return m_orderIndex; }
        }
        public override void SetOrderIndex(int index)
        {
            // Any int is stored as given, with no range check.
            m_orderIndex = index;
        }
    }
}
