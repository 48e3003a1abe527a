/*
 * Produces the ITypeSet that corresponds to a given TDvsr value.
 */
using Quest.Schema.Common.Interfaces.Types;

namespace Quest.Schema.Common.Types.Interfaces.Types
{
    public interface ITypeSetGenerator<TDvsr>
    {
        ITypeSet GetSet(TDvsr divisor);
    }
}
