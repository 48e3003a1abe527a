/*
 * Maps each index to a registered generator holder. For a given divisor, it builds a SetSelector
 * holding each generator's set for that divisor. GetSetSelector goes through an ObjectCache whose
 * factory is GenerateSetSelector. The constructor and GetSetSelector never call Initialize, so
 * callers invoke it themselves.
 */
using System;
using System.Collections.Generic;
using Quest.Schema.Common.Interfaces.Base;
using Quest.Shared.Memorizing;

namespace Quest.Schema.Common.Base
{
    public sealed class GeneratorSelector<TIndex, TDvsr, TGenerator, TSet>
        where TGenerator : ISetGenerator<TDvsr, TSet>
    {
        readonly Dictionary<TIndex, GeneratorHolder<TIndex, TGenerator>> m_cache;
        readonly ObjectCache<TDvsr, SetSelector<TIndex, TSet>> m_cacheSets;

        public GeneratorSelector(params GeneratorHolder<TIndex, TGenerator>[] generators)
        {
            // An empty array is rejected, so the selector always holds at least one generator.
            if (generators.Length == 0)
            {
                throw new ArgumentException("Array must has one or more items", "generators");
            }
            
            m_cache = new Dictionary<TIndex, GeneratorHolder<TIndex, TGenerator>>(generators.Length);

            foreach (var holder in generators)
            {
                // Dictionary.Add throws ArgumentException if two holders share an Index.
                m_cache.Add(holder.Index, holder);
            }

            m_cacheSets = new ObjectCache<TDvsr, SetSelector<TIndex, TSet>>(GenerateSetSelector);
        }

        public void Initialize()
        {
            foreach (var pair in m_cache)
            {
                pair.Value.Initialize();
            }
        }

        public TGenerator GetGenerator(TIndex index)
        {
            GeneratorHolder<TIndex, TGenerator> holder;
            if (!m_cache.TryGetValue(index, out holder))
            {
                // An unregistered index raises an error instead of returning null.
                throw new ApplicationException("Can't found generator for selected index");
            }

            return holder.Generator;
        }

        public SetSelector<TIndex, TSet> GetSetSelector(TDvsr divisor)
        {
            return m_cacheSets.GetValue(divisor);
        }

        private SetSelector<TIndex, TSet> GenerateSetSelector(TDvsr divisor)
        {
            var selector = new SetSelector<TIndex, TSet>(m_cache.Count);

            // With holders indexed A and B, the selector gets A mapped to A's set for the divisor
            // and B mapped to B's set.
            foreach (var pair in m_cache)
			{
				((ISetSelectorSetter<TIndex, TSet>)selector).Add(pair.Key, pair.Value.Generator.GetSet(divisor));
			}

            return selector;
        }
    }
}
