using System.Collections.Generic;
using Quest.Schema.Common.Types.WithItemTypes;

namespace Quest.Schema.Common.Interfaces.Types
{
    /// <summary>A set of main types; the strong type mask takes the main index out of a type index.</summary>
    public interface ITypeSet
    {
        int StrongTypeMask { get; }
    }

    /// <summary>A set of main types looked up by any type index.</summary>
    public interface ITypeSet<TObject> : ITypeSet
    {
        TObject GetObject(int typeIndex);

        bool TryGetObject(int typeIndex, out TObject type);
    }

    /// <summary>A set of main types and of their item types.</summary>
    public interface ITypeSetWithItemTypes<TMainType, TItemType> : ITypeSet<TMainType>, ITypeSetForItemTypes<TItemType>
    {
        IEnumerable<TItemType> ItemTypes { get; }
    }
}
