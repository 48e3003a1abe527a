/*
 * Builds a set of type TSet with its parameterless constructor, fills it through Initialize with
 * the given objects and divisor, and returns it.
 */
using System.Collections.Generic;

using Quest.Schema.Common.Interfaces;

namespace Quest.Schema.Common.Base
{
    public static class Helper
    {
        public static TSet CreateSet<TIndex, TObject, TSet>(Divisor divisor, ICollection<TObject> objList)
            where TObject : ConcreteObjectBase<TIndex>
            where TSet : Set<TIndex, TObject>, new()
        {
            var result = new TSet();
            result.Initialize(objList, divisor);
            return result;
        }
    }
}
