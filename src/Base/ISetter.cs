/*
 * Sets a value either unconditionally or under a Condition on divisors.
 */
using Quest.Schema.Common.Interfaces.Declarations;

namespace Quest.Schema.Common.Base
{
    public interface ISetter<TDivisor, TValue>
    {
        void SetValue(TValue value);
        void SetValue(Condition<TDivisor> condition, TValue value);
    }
}
