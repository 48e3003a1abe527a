/*
 * Abstract base that holds the NameEscapeResolver passed in by a derived constructor and exposes
 * it read-only; the reference is fixed once construction ends.
 */
using System.Diagnostics;
using Quest.Shared.Data;

namespace Quest.Schema.Common.Actions.Declarations.ExistsCondition
{
    public abstract class ExistsConditionContext
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        readonly NameEscapeResolver m_nameResolver;
        protected ExistsConditionContext(NameEscapeResolver nameResolver) { m_nameResolver = nameResolver; }
        public NameEscapeResolver NameResolver { [DebuggerStepThrough] get { return m_nameResolver; } }
    }
}
