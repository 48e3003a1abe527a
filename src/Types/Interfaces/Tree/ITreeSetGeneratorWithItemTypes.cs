/*
 * Uses new to narrow GetSetter's return type; the inherited TryGetSetter still returns the base
 * setter type.
 */
using Quest.Schema.Common.Interfaces.Types;

namespace Quest.Schema.Common.Types.Interfaces.Tree
{
    public interface ITreeSetGeneratorWithItemTypes<TDvsr> : ITreeSetGenerator<TDvsr>
    {
        new ITreeCommonMainTypeWithItemTypesSetter<TDvsr> GetSetter(TypeInfo info);
    }
}
