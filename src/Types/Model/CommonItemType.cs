/*
 * Adds supported groups and custom loads, each optionally tied to a divisor condition, to a common
 * item type whose tree main type is fixed to ITreeMainType. Values arrive through the explicit
 * ISetter implementations, with or without a Condition, and are kept in two content collections.
 * CustomInitialize runs the base setup, then takes from each collection the values that match the
 * given divisors and hands them to the concrete item. The internal list properties return fresh
 * lists of all stored values, and a debugger view shows the index and the raw supported groups
 * collection.
 */
#region Using Directives

using System.Collections.Generic;
using System.Diagnostics;

using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.Interfaces.Declarations;
using Quest.Schema.Common.Interfaces.Declarations.Base;
using Quest.Schema.Common.Interfaces.Tree.Groups;
using Quest.Schema.Common.Interfaces.Types;
using Quest.Schema.Common.Interfaces.Viewer.Template.Editor;

using Quest.Schema.Common.Base;
using Quest.Schema.Common.Types.WithItemTypes;

#endregion Using Directives

namespace Quest.Schema.Common.Types.Model
{
	/// <summary>
	/// The debugger shows DebugView in place of this object's fields.
	/// </summary>
	[DebuggerTypeProxy(typeof(CommonItemType<,,>.DebugView))]
	public class CommonItemType<TDvsr, TItemType, TContext> : CommonItemType<TDvsr, TItemType, ITreeMainType, TContext>, ISetter<TDvsr, SupportedGroup>, ISetter<TDvsr, ViewSupportedLoad> where TItemType : ItemType, new()
	{
		#region Instance fields

		private readonly CommonContentCollection<TDvsr, SupportedGroup> m_supportedGroups;
		private readonly CommonContentCollection<TDvsr, ViewSupportedLoad> m_customLoads;

		#endregion Instance fields

		#region Constructors

		#region Constructor: CommonItemType

		public CommonItemType() : base()
		{
			m_supportedGroups = new CommonContentCollection<TDvsr, SupportedGroup>(this, false, false);
			m_customLoads = new CommonContentCollection<TDvsr, ViewSupportedLoad>(this, false);
		}

		#endregion Constructor: CommonItemType

		#endregion Constructors

		#region Implementation of ISetter<TDvsr,SupportedGroup>

		/// <summary>
		/// Unconditional groups go straight into the collection; the overload below stores the
		/// condition with the value, and GetConcreteForDivisor later picks which entries apply.
		/// </summary>
		void ISetter<TDvsr, SupportedGroup>.SetValue(SupportedGroup value)
		{
			m_supportedGroups.Add(value);
		}

		#endregion Implementation of ISetter<TDvsr,SupportedGroup>

		#region Implementation of ISetter<TDvsr,SupportedGroup>

		void ISetter<TDvsr, SupportedGroup>.SetValue(Condition<TDvsr> condition, SupportedGroup value)
		{
			m_supportedGroups.Add(condition, value);
		}

		#endregion Implementation of ISetter<TDvsr,SupportedGroup>

		#region Implementation of ISetter<TDvsr,ViewSupportedLoad>

		/// <summary>
		/// Custom loads follow the same pattern as supported groups, with or without a condition.
		/// </summary>
		void ISetter<TDvsr, ViewSupportedLoad>.SetValue(ViewSupportedLoad value)
		{
			m_customLoads.Add(value);
		}

		#endregion Implementation of ISetter<TDvsr,ViewSupportedLoad>

		#region Implementation of ISetter<TDvsr,ViewSupportedLoad>

		void ISetter<TDvsr, ViewSupportedLoad>.SetValue(Condition<TDvsr> condition, ViewSupportedLoad value)
		{
			m_customLoads.Add(condition, value);
		}

		#endregion Implementation of ISetter<TDvsr,ViewSupportedLoad>

		#region Properties: ViewSupportedLoad,SupportedGroup

		/// <summary>
		/// Each read builds a new list from all stored groups, so adding to or removing from the
		/// returned list leaves the collection unchanged.
		/// </summary>
		internal IList<SupportedGroup> SupportedGroups
		{
			[DebuggerStepThrough]
			get { return new List<SupportedGroup>(m_supportedGroups.GetAll()); }
		}

		internal IList<ViewSupportedLoad> CustomLoads
		{
			[DebuggerStepThrough]
			get { return new List<ViewSupportedLoad>(m_customLoads.GetAll()); }
		}

		#endregion Properties: ViewSupportedLoad,SupportedGroup

		#region Overrides of CommonItemType<TDvsr,TItemType,TTreeMainType,TContext>

		/// <summary>
		/// Base setup runs first. The groups matching the divisors are then wrapped in a
		/// SupportedGroupCollection, and the matching loads go to SetCustomLoads.
		/// </summary>
		protected override void CustomInitialize(TItemType concreteObj, ItemTypeContext<ITreeMainType, TContext> context, TDvsr[] divisors)
		{
			base.CustomInitialize(concreteObj, context, divisors);
			concreteObj.SupportedGroups = new SupportedGroupCollection(m_supportedGroups.GetConcreteForDivisor(divisors));
			concreteObj.SetCustomLoads(m_customLoads.GetConcreteForDivisor(divisors));
		}

		#endregion Overrides of CommonItemType<TDvsr,TItemType,TTreeMainType,TContext>

		#region Class: DebugView

		protected sealed class DebugView
		{
			#region Instance fields

			private readonly CommonItemType<TDvsr, TItemType, TContext> m_obj;

			#endregion Instance fields

			#region Constructors

			#region Constructor: DebugView

			public DebugView(CommonItemType<TDvsr, TItemType, TContext> obj)
			{
				m_obj = obj;
			}

			#endregion Constructor: DebugView

			#endregion Constructors

			#region Properties: DebugView

			public int Index { [DebuggerStepThrough] get { return m_obj.Index; } }

			/// <summary>
			/// Shows the content collection object itself, not the list that SupportedGroups builds
			/// from GetAll.
			/// </summary>
			public object SupportedGroups { [DebuggerStepThrough] get { return m_obj.m_supportedGroups; } }

			#endregion Properties: DebugView
		}

		#endregion Class: DebugView
	}
}
