using System;
using System.Diagnostics;

namespace Quest.Schema.Common.Interfaces.Messaging
{
    /// <summary>
    /// Messages of a key as a module edits them: the ones of the layers below and the module's new ones
    /// </summary>
    public class EditableMessageList<TKey>
    {
        private readonly TKey m_key;
        private readonly IMessageList m_previous;
        private readonly Func<MessageList> m_getNewList;

        public EditableMessageList(TKey key, IMessageList previous, Func<MessageList> getNewList)
        {
            m_key = key;
            m_previous = previous;
            m_getNewList = getNewList;
        }

        public TKey Key { [DebuggerStepThrough] get { return m_key; } }

        /// <summary>
        /// Messages of the layers below; null when there are none
        /// </summary>
        public IMessageList Previous { [DebuggerStepThrough] get { return m_previous; } }

        public void Add(Message message)
        {
            m_getNewList().Add(message);
        }
    }
}
