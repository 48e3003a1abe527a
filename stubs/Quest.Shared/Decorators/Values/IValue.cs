// Stand-in for Quest.Shared (the maker's utility library): only the members this library calls.
namespace Quest.Shared.Decorators.Values
{
    /// <summary>
    /// An object that decorates a value.
    /// </summary>
    public interface IValue
    {
        object Value { get; }
    }
}
