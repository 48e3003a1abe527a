namespace Quest.Schema.Common.Interfaces.Base
{
    /// <summary>
    /// A set of objects generated for a divisor (marker of every set).
    /// </summary>
    public interface ISet
    {
    }

    /// <summary>
    /// A set of objects looked up by index.
    /// </summary>
    public interface ISet<TIndex, T> : ISet
    {
        T GetDefaultObject();
        T GetObject(TIndex index);
        bool TryGetObject(TIndex index, out T value);
        bool Contains(TIndex index);
    }
}
