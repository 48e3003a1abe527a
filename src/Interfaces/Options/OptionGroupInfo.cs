using System.Diagnostics;

namespace Quest.Schema.Common.Interfaces.Options
{
    /// <summary>
    /// A group of options: an options storage is made for a set of groups and answers the defaults of their options.
    /// </summary>
    [DebuggerDisplay("{Name}")]
    public sealed class OptionGroupInfo
    {
        private readonly string m_name;

        public OptionGroupInfo(string name)
        {
            m_name = name;
        }

        public string Name { [DebuggerStepThrough] get { return m_name; } }

        public override string ToString()
        {
            return m_name;
        }
    }
}
