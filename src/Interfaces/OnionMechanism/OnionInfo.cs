using System.Diagnostics;

namespace Quest.Schema.Common.Interfaces.OnionMechanism
{
    /// <summary>
    /// Kind of layer of an onion
    /// </summary>
    [DebuggerDisplay("{Name}")]
    public abstract class OnionInfo
    {
        private readonly string m_name;

        protected OnionInfo(string name)
        {
            m_name = name;
        }

        public string Name
        {
            [DebuggerStepThrough]
            get { return m_name; }
        }

        public override string ToString()
        {
            return m_name;
        }
    }

    /// <summary>
    /// Kind of layer whose views give a T
    /// </summary>
    public sealed class OnionInfo<T> : OnionInfo
    {
        public OnionInfo(string name)
            : base(name)
        { }
    }
}
