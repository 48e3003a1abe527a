/*
 * Read-only access to item types keyed by an integer index, including a containment check and a
 * Try-style lookup.
 */
namespace Quest.Schema.Common.Types.WithItemTypes
{
    public interface ITypeSetForItemTypes<TItemType>
    {
        TItemType this[int index] { get; }

        TItemType GetItemType(int typeIndex);

        bool ContainsItemType(int typeIndex);

        bool TryGetItemType(int typeIndex, out TItemType type);
    }
}
