namespace Quest.Schema.Common.Base
{
    public interface ISetGeneratorFiller<TIndex, TSetter>
    {
        TSetter GetSetter(TIndex index);
    }
}
