/*
 * Immutable index and name of a storage kind; it prints as its name.
 */
using System.Diagnostics;

namespace Quest.Schema.Common.Interfaces.Actions.Storages
{
    /// <summary>
    /// Kind of storage a module's action manager keeps
    /// </summary>
    [DebuggerDisplay("{Index}: {Name}")]
    public sealed class StorageInfo
    {
        /// <summary>
        /// There is no Equals override, so dictionaries keyed by StorageInfo compare instances by
        /// reference, not by this index.
        /// </summary>
        private readonly int m_index;
        private readonly string m_name;

        public StorageInfo(int index, string name)
        {
            m_index = index;
            m_name = name;
        }

        public int Index { [DebuggerStepThrough] get { return m_index; } }

        public string Name { [DebuggerStepThrough] get { return m_name; } }

        public override string ToString()
        {
            return m_name;
        }
    }
}
