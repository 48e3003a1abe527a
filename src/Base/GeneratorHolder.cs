/*
 * Pairs an index with a generator that is created by a factory through a ThreadSafeObjectHolder,
 * so the factory is kept in the holder and not called right away.
 */
using System;
using System.Diagnostics;
using Quest.Shared.Memorizing;

namespace Quest.Schema.Common.Base
{
    public sealed class GeneratorHolder<TIndex, TGenerator>
    {
        private readonly TIndex m_index;
        private readonly ThreadSafeObjectHolder<TGenerator> m_holder;

        public GeneratorHolder(TIndex index, Func<TGenerator> method)
        {
            // The factory is required because the holder needs it to produce Generator.
            if (ReferenceEquals(method, null))
            {
                throw new ArgumentNullException("method");
            }
            m_index = index;
            m_holder = new ThreadSafeObjectHolder<TGenerator>(method);
        }
        public TIndex Index
        {
            [DebuggerStepThrough]
            get
            {
                return m_index;
            }
        }
        public TGenerator Generator
        {
            [DebuggerStepThrough]
            get
            {
                // Every read goes through the holder; the generator is never kept in a field of
                // its own.
                return m_holder.Value;
            }
        }
        public void Initialize()
        {
            m_holder.Initialize();
        }
    }
}
