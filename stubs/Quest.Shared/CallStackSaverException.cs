// Stand-in for Quest.Shared: rethrows an exception without losing the call stack where it was thrown.
using System;

namespace Quest.Shared
{
    public class CallStackSaverException : Exception
    {
        private readonly string m_savedStackTrace;

        public CallStackSaverException(Exception innerException)
            : base(innerException.Message, innerException)
        {
            m_savedStackTrace = innerException.StackTrace;
        }

        public override string StackTrace
        {
            get { return m_savedStackTrace + Environment.NewLine + base.StackTrace; }
        }
    }
}
