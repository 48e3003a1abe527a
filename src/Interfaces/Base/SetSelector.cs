/*
 * Sets of one divisor keyed by generator index; filling goes only through the explicit setter
 * interface, so code holding the class itself can only read.
 */
using System.Collections.Generic;

namespace Quest.Schema.Common.Interfaces.Base
{
    public interface ISetSelectorSetter<TIndex, TSet>
    {
        void Add(TIndex index, TSet set);
    }

    /// <summary>
    /// The sets of several generators for one divisor, by generator index.
    /// </summary>
    public sealed class SetSelector<TIndex, TSet> : ISetSelectorSetter<TIndex, TSet>
    {
        private readonly Dictionary<TIndex, TSet> m_sets;

        public SetSelector(int capacity)
        {
            m_sets = new Dictionary<TIndex, TSet>(capacity);
        }

        /// <summary>
        /// A missing index throws KeyNotFoundException; Add throws on a repeated one.
        /// </summary>
        public TSet this[TIndex index]
        {
            get { return m_sets[index]; }
        }

        void ISetSelectorSetter<TIndex, TSet>.Add(TIndex index, TSet set)
        {
            m_sets.Add(index, set);
        }
    }
}
