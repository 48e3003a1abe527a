using Quest.Schema.Common.Base;
using Quest.Schema.Common.Interfaces.Tree.LevelConverter;
using Quest.Schema.Common.Interfaces.Tree.Search;
using Quest.Schema.Common.Interfaces.Types;
using Quest.Schema.Common.ObjectSearch.LevelConverter;
using Quest.Schema.Common.Tree.Composite;
using Quest.Schema.Common.Tree.Composite.FuncObjectSearch;
using Quest.Shared.Collections;

namespace Quest.Schema.Common.Actions.Declarations.ExistsCondition.Condition
{
    public sealed class SystemNamedConditionHolder : StandardConditionHolder
    {
        public SystemNamedConditionHolder(string condition)
            : base(condition)
        {
        }

        public override bool CheckSupported(SearchLevels<string> levels)
        {
            return !levels.LastLevel.IsDefaultIndex;
        }
    }
}
