/*
 * Keeps a read-only copy of the type indexes a group type stands for, and answers membership with
 * a linear scan of that copy.
 */
using System.Collections.Generic;
using System.Diagnostics;

namespace Quest.Schema.Common.Interfaces.Types
{
    /// <summary>
    /// The type indexes a group type stands for.
    /// </summary>
    public sealed class TypeGroup
    {
        private readonly IList<int> m_indexes;

        public TypeGroup(params int[] indexes)
        {
            // The array is copied, so changing it after construction does not change the group. A
            // null array passed explicitly throws ArgumentNullException from the List constructor.
            m_indexes = new List<int>(indexes).AsReadOnly();
        }

        public IList<int> Indexes
        {
            [DebuggerStepThrough]
            get { return m_indexes; }
        }

        public bool Contains(int typeIndex)
        {
            return m_indexes.Contains(typeIndex);
        }
    }
}
