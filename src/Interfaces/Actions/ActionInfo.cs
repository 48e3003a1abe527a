/*
 * Immutable description of an action kind: an index and a name, both stored as given.
 */
using System.Diagnostics;

namespace Quest.Schema.Common.Interfaces.Actions
{
    /// <summary>
    /// Describes a kind of action: its index and name.
    /// </summary>
    public class ActionInfo
    {
        /// <summary>
        /// Hidden from the debugger's variable view; the Index and Name properties show the same
        /// values.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly int m_index;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly string m_name;

        public ActionInfo(int index, string name)
        {
            m_index = index;
            m_name = name;
        }

        public int Index
        {
            [DebuggerStepThrough]
            get { return m_index; }
        }

        public string Name
        {
            [DebuggerStepThrough]
            get { return m_name; }
        }

        public override string ToString()
        {
            // For example, index 3 and name "Drop" print as "Drop(3)".
            return string.Format("{0}({1})", m_name, m_index);
        }
    }
}
