/*
 * Like ISetter, but each value is paired with a sub-object index.
 */
using Quest.Schema.Common.Interfaces.Declarations;

namespace Quest.Schema.Common.Base
{
    public interface ISubObjectSetter<TDvsr, TSubObjectIndex, T>
    {
        void SetValue(TSubObjectIndex index, T value);
        void SetValue(Condition<TDvsr> condition, TSubObjectIndex index, T value);
    }
}
