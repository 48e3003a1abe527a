/*
 * Exposes a read-only Index of any type TIndex.
 */
namespace Quest.Schema.Common.Base
{
    public interface IObjectWithIndex<TIndex>
    {
        TIndex Index { get; }
       
    }
}
