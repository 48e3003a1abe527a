using System.Diagnostics;

namespace Quest.Schema.Common.Interfaces.Actions.Contents
{
    /// <summary>
    /// Общее содержимое действия: описание действия, к которому оно относится.
    /// </summary>
    public abstract class ActionContent
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly ActionInfo m_info;

        protected ActionContent(ActionInfo info)
        {
            m_info = info;
        }

        public ActionInfo Info
        {
            [DebuggerStepThrough]
            get { return m_info; }
        }
    }
}
