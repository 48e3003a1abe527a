using System.Diagnostics;

namespace Quest.Schema.Common.Interfaces.Messaging
{
    /// <summary>
    /// A message about an object (e.g. a property value that does not validate).
    /// </summary>
    public class Message
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly string m_text;

        public Message(string text)
        {
            m_text = text;
        }

        public string Text
        {
            [DebuggerStepThrough]
            get { return m_text; }
        }

        public override string ToString()
        {
            return m_text;
        }
    }
}
