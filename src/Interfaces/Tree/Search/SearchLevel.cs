using System.Collections.Generic;

namespace Quest.Schema.Common.Interfaces.Tree.Search
{
    /// <summary>
    /// One step of a path: an index and the one type of the object. Compared by value.
    /// </summary>
    public class SearchLevel<T> : SearchMultiTypeLevel<T>, System.IEquatable<SearchLevel<T>>
    {
        public SearchLevel(T index, int typeIndex)
            : base(index, new[] { typeIndex })
        {
        }

        public int TypeIndex
        {
            get { return TypeIndexes[0]; }
        }

        /// <summary>
        /// The index is not given (e.g. the name of a system named object).
        /// </summary>
        public bool IsDefaultIndex
        {
            get { return EqualityComparer<T>.Default.Equals(Index, default(T)); }
        }

        public bool Equals(SearchLevel<T> other)
        {
            return !ReferenceEquals(other, null) && other.TypeIndex == TypeIndex &&
                   EqualityComparer<T>.Default.Equals(other.Index, Index);
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as SearchLevel<T>);
        }

        public override int GetHashCode()
        {
            return EqualityComparer<T>.Default.GetHashCode(Index) * 31 + TypeIndex;
        }
    }
}
