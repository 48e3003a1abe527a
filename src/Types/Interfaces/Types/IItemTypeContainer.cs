/*
 * Minimal contract for registering one item type by its integer value.
 */
namespace Quest.Schema.Common.Types.Interfaces.Types
{
    public interface IItemTypeContainer
    {
        void AddItemType(int itemType);
    }
}
