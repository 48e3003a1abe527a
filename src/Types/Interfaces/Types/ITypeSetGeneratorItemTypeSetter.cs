/*
 * Returns the conditional item type container for the main type given by a TypeInfo.
 */
using Quest.Schema.Common.Interfaces.Types;

namespace Quest.Schema.Common.Types.Interfaces.Types
{
    public interface ITypeSetGeneratorItemTypeSetter<TDvsr>
    {
        IItemTypeCommonContainer<TDvsr> GetMainType(TypeInfo info);
    }
}
