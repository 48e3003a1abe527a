/*
 * Two set generator shapes: one returns a TSet for a divisor, and the other returns an
 * ISet<TIndex, TObject>.
 */
using Quest.Schema.Common.Interfaces.Base;

namespace Quest.Schema.Common.Base
{
    public interface ISetGenerator<TDvsr, TSet> : Interfaces.Base.ISetGenerator
    {
        TSet GetSet(TDvsr divisor);
    }

    public interface ISetGenerator<TDvsr, TIndex, TObject>
    {
        ISet<TIndex, TObject> GetSet(TDvsr divisor);
    }
}
