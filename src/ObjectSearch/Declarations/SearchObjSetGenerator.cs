/*
 * Fixes the generic arguments of SetGeneratorBase for search object scripts, with divisors derived
 * from Divisor. Both constructors only forward to the base; the second also passes a capacity.
 */
using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.Interfaces.Scripts;
using Quest.Schema.Common.Scripts;
using Quest.Schema.Common.Base;

namespace Quest.Schema.Common.ObjectSearch.Declarations
{
    public sealed class SearchObjSetGenerator<TDvsr> :
        SetGeneratorBase<TDvsr, SearchObjSet, ScriptInfo, CommonSearchObjScript<TDvsr>, SearchObjScript, ScriptContext<TDvsr>>
        where TDvsr : Divisor
    {
        public SearchObjSetGenerator(ScriptContext<TDvsr> context)
            : base(context) {}
        
        public SearchObjSetGenerator(int capacity, ScriptContext<TDvsr> context)
            : base(capacity, context) {}
    }
}
