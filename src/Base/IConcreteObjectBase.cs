namespace Quest.Schema.Common.Base
{
    /// <summary>
    /// A concrete object made for a divisor from its common object.
    /// </summary>
    public interface IConcreteObjectBase<TIndex>
    {
        /// <summary>
        /// Gives the object its index. ConcreteObjectBase runs AfterInitialize right after storing
        /// it.
        /// </summary>
        void Initialize(TIndex index);
    }
}
