/*
 * Int-indexed value set whose lookups succeed for every index.
 */
namespace Quest.Schema.Common.Base.Static.Typed
{
    public sealed class TypedValueStaticSet<T> : ValueStaticSet<int, T>
    {
        public override bool Contains(int index)
        {
            return true;
        }
    }
}
