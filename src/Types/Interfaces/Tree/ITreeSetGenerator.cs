/*
 * Gives a tree setter for each TypeInfo; TryGetSetter reports through its bool result whether a
 * setter was found.
 */
using Quest.Schema.Common.Interfaces.Types;

namespace Quest.Schema.Common.Types.Interfaces.Tree
{
    public interface ITreeSetGenerator<TDvsr>
    {
        ITreeCommonMainTypeSetter<TDvsr> GetSetter(TypeInfo info);
        bool TryGetSetter(TypeInfo info, out ITreeCommonMainTypeSetter<TDvsr> setter);
    }
}
