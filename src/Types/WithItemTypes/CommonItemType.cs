/*
 * Base for per-divisor item-type declarations keyed by an int index. Initializing a concrete item
 * type hands it the main type from the context, after the base initialization has run.
 */
using System.Diagnostics;
using Quest.Schema.Common.Base;
using Quest.Schema.Common.Interfaces.Types;

namespace Quest.Schema.Common.Types.WithItemTypes
{
	public abstract class CommonItemType<TDvsr, TItemType, TIMainType, TContext> :
		CommonObjectBase<TDvsr, int, TItemType, ItemTypeContext<TIMainType, TContext>>
		where TItemType : ItemType<TIMainType>, new()
		where TIMainType : IMainType
	{
		/// <summary>
		/// Hidden from the debugger because ToString already shows it.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string m_displayName;

		public override string ToString()
		{
			// Returns null until SetDisplayName is called.
			return m_displayName;
		}

		protected override void CustomInitialize(TItemType concreteObj, ItemTypeContext<TIMainType, TContext> context, TDvsr[] divisors)
		{
			base.CustomInitialize(concreteObj, context, divisors);

			concreteObj.SetMainType(context.MainType);
		}

		internal void SetDisplayName(string name)
		{
			m_displayName = name;
		}
	}
}
