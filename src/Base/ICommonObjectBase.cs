/*
 * A common object with an Index. GetConcreteObject takes a context and an array of divisors; the
 * variance annotations allow casts to interfaces with a base result type or a derived context
 * type.
 */
using Quest.Schema.Common.Interfaces.Declarations;
using Quest.Schema.Common.Interfaces.Declarations.Base;

namespace Quest.Schema.Common.Base
{
    public interface ICommonObjectBase<TDvsr, TIndex, out TIConcreteObject, in TContext> : ICommonObject<TDvsr>
    {
        TIndex Index { get; }
        TIConcreteObject GetConcreteObject(TContext context, TDvsr[] divisors);
        void Initialize(Condition<TDvsr> condition, TIndex index);
    }
}
