using System;
using System.Collections.Generic;
using System.Diagnostics;
using Quest.Shared;

namespace Quest.Schema.Common.Interfaces.Options
{
    /// <summary>
    /// Option values of a platform for a set of option groups; an option that was not set has its default.
    /// </summary>
    public class OptionsStorage
    {
        private readonly OptionGroupInfo[] m_groups;
        private readonly Dictionary<OptionInfo, object> m_values;

        public OptionsStorage(ProviderPlatforms platform, OptionGroupInfo[] groups)
        {
            m_groups = groups;
            m_values = new Dictionary<OptionInfo, object>();
        }

        /// <summary>
        /// True while every option has its default value.
        /// </summary>
        public bool IsDefault { [DebuggerStepThrough] get { return m_values.Count == 0; } }

        public T Get<T>(OptionInfo option)
        {
            CheckGroup(option);
            object value;
            return (T)(m_values.TryGetValue(option, out value) ? value : option.DefaultValue);
        }

        public void Set<T>(OptionInfo option, T value)
        {
            CheckGroup(option);
            if (Equals(value, option.DefaultValue))
            {
                m_values.Remove(option);
            }
            else
            {
                m_values[option] = value;
            }
        }

        private void CheckGroup(OptionInfo option)
        {
            if (Array.IndexOf(m_groups, option.Group) < 0)
            {
                throw new ArgumentException(string.Format("Option {0} is not in the groups of the storage", option), "option");
            }
        }
    }
}
