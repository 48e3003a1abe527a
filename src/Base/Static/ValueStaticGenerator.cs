/*
 * Wraps one value in a ValueStaticSetStrategy that builds sets of type TSet. It then hands that
 * strategy to the base StaticGenerator, either with no condition or together with the given
 * condition.
 */
using Quest.Schema.Common.Interfaces.Base;
using Quest.Schema.Common.Interfaces.Declarations;

namespace Quest.Schema.Common.Base.Static
{
    public sealed class ValueStaticGenerator<TDvsr, TIndex, T, TSet> : StaticGenerator<TDvsr, ISet<TIndex, T>>
        where TDvsr : Interfaces.Divisor
        where TSet : ValueStaticSet<TIndex, T>, new()
    {
        public ValueStaticGenerator(Condition<TDvsr> condition)
            : base(condition)
        {
        }

        public void SetValue(T value)
        {
            SetValue(new ValueStaticSetStrategy<TIndex, T, TSet>(value));
        }

        public void SetValue(Condition<TDvsr> condition, T value)
        {
            SetValue(condition, new ValueStaticSetStrategy<TIndex, T, TSet>(value));
        }
    }
}
