namespace Quest.Schema.Common.Interfaces.Base
{
    /// <summary>
    /// Generates a set for a divisor.
    /// </summary>
    public interface ISetGenerator
    {
        string Name { get; }
        ISet GetSet(Divisor divisor);
    }
}
