/*
 * Supplies the children of a property holder for one type index that is fixed at construction. The
 * base worker holds the children type and the sort method, and each request passes the stored
 * index to holder.GetChildren.
 */
using System;
using System.Collections.Generic;
using Quest.Schema.Common.Actions.Declarations.ActionGen.Types.Concrete;
using Quest.Schema.Common.Interfaces;
using Quest.Shared.Collections;

namespace Quest.Schema.Common.Actions.Declarations.ActionGen.HandlingChildren
{
  public sealed class ChildrenTypeIndexWorker<TGenerationContext> : ChildrenWorker<TGenerationContext>
    where TGenerationContext : GenerationContextBase
  {
    #region Constructors

    public ChildrenTypeIndexWorker(int typeIndex, ChildrenTypes type,
      Func<IEnumerable<IPropertyHolder>, IEnumerable<IPropertyHolder>> sortMethod)
      : base(type, sortMethod)
    {
      m_typeIndex = typeIndex;
    }

    #endregion
  
    #region Properties

    public int TypeIndex { [System.Diagnostics.DebuggerStepThrough] get { return m_typeIndex; } }

    #endregion

    #region Overrides of ChildrenWorker<TGenerationContext>

    protected override IEnumerable<IPropertyHolder> GetChildrenInternal(ChildrenTypes type, IPropertyHolder holder,
      TGenerationContext context)
    {
      // The check uses the worker's own Type, not the type argument. For Extra workers the context
      // may suppress this index for a given holder, and the shared empty enumerable is returned
      // instead.
      if (Type == ChildrenTypes.Extra && context.IsChildrenTypeIndexIgnored(holder, m_typeIndex))
        return NullEnumerable<IPropertyHolder>.Instance;
      return holder.GetChildren(m_typeIndex);
    }

    #endregion

    #region Data

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private readonly int m_typeIndex;
    #endregion
  }
}
