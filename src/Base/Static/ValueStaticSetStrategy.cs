/*
 * A static set strategy that gives out new sets, all filled with the same value fixed at
 * construction. Each GetSet call creates a new TSet and passes the stored value to it through
 * SetValue.
 */
using System;
using Quest.Schema.Common.Interfaces.Base;

namespace Quest.Schema.Common.Base.Static
{
    public sealed class ValueStaticSetStrategy<TIndex, T, TSet> : StaticSetStrategy<ISet<TIndex, T>>
        where TSet : ValueStaticSet<TIndex, T>, new()
    {
        private readonly T m_value;
        public ValueStaticSetStrategy(T value)
        {
            // The stored value is handed to every set it creates, so a null value is rejected
            // here.
            if (ReferenceEquals(value, null))
            {
                throw new ArgumentNullException("value");
            }
            m_value = value;
        }
        public override ISet<TIndex, T> GetSet()
        {
            // A new set on every call means that callers never share one set instance.
            TSet result = new TSet();
            result.SetValue(m_value);
            return result;
        }
    }
}
