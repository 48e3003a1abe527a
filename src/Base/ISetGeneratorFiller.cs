namespace Quest.Schema.Common.Base
{
    /// <summary>
    /// Hands out the setter that fills the generator's entry at an index.
    /// </summary>
    public interface ISetGeneratorFiller<TIndex, TSetter>
    {
        TSetter GetSetter(TIndex index);
    }

    /// <summary>Filler whose setters set values of <typeparamref name="TValue"/> under conditions on divisors.</summary>
    public interface ISetGeneratorFiller<TDvsr, TIndex, TValue> : ISetGeneratorFiller<TIndex, ISetter<TDvsr, TValue>>
    {
    }
}
