/*
 * Two container contracts that accept an index, one with a Condition<TDvsr> and one without.
 */
using Quest.Schema.Common.Interfaces.Declarations;

namespace Quest.Schema.Common.Base
{
    public interface ICommonObjectContainer<TDvsr, TIndex>
    {
        void AddCommonObject(Condition<TDvsr> condition, TIndex index);
    }

    public interface IObjectContainer<TIndex>
    {
        void AddCommonObject(TIndex index);
    }
}
