/*
 * Describes one option by its group, its name and the value it has when unset. OptionsStorage
 * rejects an option whose group it was not made for. It returns DefaultValue for an unset option
 * and drops any set value equal to it. Equality is by reference, so the storage keys values by
 * this exact instance.
 */
using System.Diagnostics;

namespace Quest.Schema.Common.Interfaces.Options
{
    /// <summary>
    /// An option of a group with its default value.
    /// </summary>
    [DebuggerDisplay("{Group}.{Name} = {DefaultValue}")]
    public sealed class OptionInfo
    {
        private readonly OptionGroupInfo m_group;
        private readonly string m_name;
        private readonly object m_defaultValue;

        public OptionInfo(OptionGroupInfo group, string name, object defaultValue)
        {
            m_group = group;
            m_name = name;
            m_defaultValue = defaultValue;
        }

        public OptionGroupInfo Group { [DebuggerStepThrough] get { return m_group; } }

        public string Name { [DebuggerStepThrough] get { return m_name; } }

        public object DefaultValue { [DebuggerStepThrough] get { return m_defaultValue; } }

        public override string ToString()
        {
            return m_group + "." + m_name;
        }
    }
}
