/*
 * Wraps the equality comparer used for the index type of a tree.
 */
using System.Collections.Generic;
using System.Diagnostics;

namespace Quest.Schema.Common.Interfaces.Tree
{
    /// <summary>
    /// How the indexes (object names) of a tree compare.
    /// </summary>
    public class CollectionComparer<TIndex>
    {
        /// <summary>
        /// Default uses EqualityComparer&lt;TIndex&gt;.Default and, as a static field of a generic
        /// class, is created once for each TIndex and shared.
        /// </summary>
        public static readonly CollectionComparer<TIndex> Default = new CollectionComparer<TIndex>(EqualityComparer<TIndex>.Default);

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly IEqualityComparer<TIndex> m_equalityComparer;

        public CollectionComparer(IEqualityComparer<TIndex> equalityComparer)
        {
            m_equalityComparer = equalityComparer;
        }

        public IEqualityComparer<TIndex> EqualityComparer
        {
            [DebuggerStepThrough]
            get { return m_equalityComparer; }
        }
    }
}
