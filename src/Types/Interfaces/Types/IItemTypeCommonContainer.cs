/*
 * Extends the item type container with an overload that adds an extension only under a
 * Condition<TDvsr>.
 */
using Quest.Schema.Common.Interfaces.Declarations;

namespace Quest.Schema.Common.Types.Interfaces.Types
{
    public interface IItemTypeCommonContainer<TDvsr> : IItemTypeContainer
    {
        void AddItemType(Condition<TDvsr> condition, int extension);
    }
}
