/*
 * Type set for main types that carry item types; this part defines the debugger view for it. The
 * view groups main types and item types: main types come through the base set's debug view, and
 * item types are read directly from m_itemTypes.
 */
using System.Collections.Generic;
using System.Diagnostics;
using Quest.Schema.Common.Types.Common;
using Quest.Schema.Common.Interfaces.Types;
using Quest.Shared.Diagnostics.Documentation.Attributes;
using Quest.Schema.Common.Types.Interfaces.Types;

namespace Quest.Schema.Common.Types.WithItemTypes
{
	/// <summary>
	/// Реализация сета типов, содержащих подтипы
	/// </summary>
	[DocCompleteSummary]
	[DebuggerTypeProxy(typeof(TypeSet<,,>.SetDebugView))]
	public partial class TypeSet<TMainType,TItemType,TIMainType>:Common.TypeSet<TMainType>
		where TMainType:MainType<TItemType,TIMainType>
		where TItemType:ItemType<TIMainType>, IType
		where TIMainType:IMainType
	{
		protected sealed class SetDebugView
		{
			[DebuggerBrowsable(DebuggerBrowsableState.Never),DocIgnore]
			private readonly TypeSet<TMainType,TItemType,TIMainType> m_obj;
			[DebuggerBrowsable(DebuggerBrowsableState.Never), DocIgnore]
			private readonly Common.TypeSet<TMainType>.SetDebugView m_base;

			public SetDebugView(TypeSet<TMainType,TItemType,TIMainType> obj)
			{
				m_obj = obj;
				// The base view wraps the same set, so MainTypes shows exactly the base Objects
				// collection.
				m_base = new Common.TypeSet<TMainType>.SetDebugView(obj);
			}

			[DocCompleteSummary,DocName("Main types(count = {Count})")]
			public ICollection<TMainType> MainTypes
			{ [DebuggerStepThrough]get { return m_base.Objects; } }

			[DocCompleteSummary, DocName("Item types(count = {Count})")]
			public ICollection<TItemType> ItemTypes
			{ [DebuggerStepThrough]get { return m_obj.m_itemTypes.Values; } }
		}
	}
}
