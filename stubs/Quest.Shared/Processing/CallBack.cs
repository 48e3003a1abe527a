// Stand-in for Quest.Shared: the callback used when a process is started without one.
namespace Quest.Shared.Processing
{
    public class CallBack : ICallBack
    {
        private bool m_aborted;
        private bool m_ended;

        public bool IsAborted
        {
            get { return m_aborted; }
        }

        public bool IsEnded
        {
            get { return m_ended; }
        }

        public void Abort()
        {
            m_aborted = true;
        }

        public void EndProcess()
        {
            m_ended = true;
        }

        public static void InitCallBack(ref ICallBack callback)
        {
            if (callback == null)
                callback = new CallBack();
        }
    }
}
