/*
 * Holds a condition string that supports a search only when the last search level does not use the
 * default index.
 */
using Quest.Schema.Common.Base;
using Quest.Schema.Common.Interfaces.Tree.Search;
using Quest.Schema.Common.Interfaces.Types;
using Quest.Shared.Collections;

namespace Quest.Schema.Common.Actions.Declarations.ExistsCondition.Condition
{
    public sealed class SystemNamedConditionHolder : StandardConditionHolder
    {
        public SystemNamedConditionHolder(string condition)
            : base(condition)
        {
        }

        /// <summary>
        /// Only the last level is inspected; earlier levels never affect the result.
        /// </summary>
        public override bool CheckSupported(SearchLevels<string> levels)
        {
            return !levels.LastLevel.IsDefaultIndex;
        }
    }
}
