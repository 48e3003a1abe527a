/*
 * Yields the children of a property holder, found by a subclass and then optionally reordered by a
 * sort function given at construction.
 */
using System;
using System.Collections.Generic;
using Quest.Schema.Common.Interfaces;

namespace Quest.Schema.Common.Actions.Declarations.ActionGen.Types.Concrete
{
	/// <summary>
	/// Gives the children of an object whose actions are generated with the object's action.
	/// </summary>
	public abstract class ChildrenWorker<TGenerationContext>
	{
		#region Fields Section
		private readonly ChildrenTypes m_type;
		/// <summary>
		/// May be null, in which case children come back unsorted.
		/// </summary>
		private readonly Func<IEnumerable<IPropertyHolder>, IEnumerable<IPropertyHolder>> m_sortMethod;
		#endregion

		#region Constructors
		protected ChildrenWorker(ChildrenTypes type, Func<IEnumerable<IPropertyHolder>, IEnumerable<IPropertyHolder>> sortMethod)
		{
			m_type = type;
			m_sortMethod = sortMethod;
		}
		#endregion

		#region Public Members
		public ChildrenTypes Type { [System.Diagnostics.DebuggerStepThrough] get { return m_type; } }

		/// <summary>
		/// The type argument is passed on to the subclass as given; it is not compared with Type.
		/// </summary>
		public IEnumerable<IPropertyHolder> GetChildren(ChildrenTypes type, IPropertyHolder holder, TGenerationContext context)
		{
			var children = GetChildrenInternal(type, holder, context);
			// The sort function receives the whole child sequence and its result is returned in
			// place of it.
			return ReferenceEquals(m_sortMethod, null) ? children : m_sortMethod(children);
		}
		#endregion

		protected abstract IEnumerable<IPropertyHolder> GetChildrenInternal(ChildrenTypes type, IPropertyHolder holder, TGenerationContext context);
	}
}
