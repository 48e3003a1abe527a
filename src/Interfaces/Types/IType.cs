namespace Quest.Schema.Common.Interfaces.Types
{
    /// <summary>A type or item type known by its full type index.</summary>
    public interface IType
    {
        int Index { get; }
    }

    /// <summary>A main type of a type set.</summary>
    public interface IMainType : IType
    {
        TypeInfo Info { get; }

        ITypeSet Set { get; }
    }
}
