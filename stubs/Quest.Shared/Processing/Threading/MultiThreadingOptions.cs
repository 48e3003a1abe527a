// Stand-in for Quest.Shared: how many threads a process may use.
using System;

namespace Quest.Shared.Processing.Threading
{
    public class MultiThreadingOptions
    {
        private readonly int m_threadCount;

        public MultiThreadingOptions()
            : this(Environment.ProcessorCount)
        { }

        public MultiThreadingOptions(int threadCount)
        {
            m_threadCount = Math.Max(1, threadCount);
        }

        public int ThreadCount
        {
            get { return m_threadCount; }
        }
    }
}
