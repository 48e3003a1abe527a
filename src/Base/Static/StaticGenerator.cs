/*
 * Chooses a fixed set for a divisor from strategies registered under conditions. Strategies go
 * into m_strategies through either SetValue overload, and GetSet asks m_cache, which calls
 * GenerateSet to find the first matching strategy for the divisor and take its set. When no
 * strategy matches, the default TSet is returned instead of throwing.
 */
using System;
using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.Interfaces.Base;
using Quest.Schema.Common.Interfaces.Declarations;
using Quest.Schema.Common.Interfaces.Declarations.Base;
using Quest.Shared.Memorizing;
using Quest.Shared.Reflection;

namespace Quest.Schema.Common.Base.Static
{
    public class StaticGenerator<TDvsr, TSet> : ISetGenerator<TDvsr, TSet>, ISetter<TDvsr, StaticSetStrategy<TSet>>
        where TDvsr : Divisor
        where TSet : ISet
    {
        private readonly CommonContentCollection<TDvsr, StaticSetStrategy<TSet>> m_strategies;
        private readonly ObjectCache<TDvsr, TSet> m_cache;

        /// <summary>
        /// The condition is required and seeds the strategy collection; passing null throws at
        /// once.
        /// </summary>
        public StaticGenerator(Condition<TDvsr> condition)
        {
            if (ReferenceEquals(condition, null))
            {
                throw new ArgumentNullException("condition");
            }
            m_strategies = new CommonContentCollection<TDvsr, StaticSetStrategy<TSet>>(condition, true);
            m_cache = new ObjectCache<TDvsr, TSet>(GenerateSet);
        }

        public TSet GetSet(TDvsr divisor)
        {
            return m_cache.GetValue(divisor);
        }

        public void SetValue(StaticSetStrategy<TSet> value)
        {
            m_strategies.Add(value);
        }

        public void SetValue(Condition<TDvsr> condition, StaticSetStrategy<TSet> value)
        {
            m_strategies.Add(condition, value);
        }

        /// <summary>
        /// Picks the first strategy the collection reports for the divisor, despite the variable's
        /// name. With no match the result is default(TSet), which is null when TSet is a reference
        /// type.
        /// </summary>
        private TSet GenerateSet(TDvsr divisor)
        {
            var lastStrategy = m_strategies.GetFirstConcreteForDivisor(divisor);
            if (ReferenceEquals(lastStrategy, null))
            {
                return default(TSet);
            }
            return lastStrategy.GetSet();
        }

        #region Implementation of ISetGenerator

        string ISetGenerator.Name
        {
            get
            {
                return ReflectionHelper.GetTypeFullCodeName(GetType());
            }
        }

        /// <summary>
        /// A divisor that is not a TDvsr fails this cast.
        /// </summary>
        ISet ISetGenerator.GetSet(Divisor divisor)
        {
            return GetSet((TDvsr)divisor);
        }

        #endregion
    }
}
