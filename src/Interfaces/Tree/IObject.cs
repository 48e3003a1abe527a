namespace Quest.Schema.Common.Interfaces.Tree
{
    /// <summary>
    /// Object identified by an index.
    /// </summary>
    public interface IObject<out TIndex>
    {
        TIndex Index { get; }
    }
}
