namespace Quest.Schema.Common.Interfaces.Declarations.Base
{
    /// <summary>
    /// A declaration that exists under a condition.
    /// </summary>
    public interface ICommonObject<TDvsr>
    {
        Condition<TDvsr> Condition { get; }
    }
}
