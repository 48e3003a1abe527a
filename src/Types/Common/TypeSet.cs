/*
 * Extends the base set with a second dictionary keyed by each type's integer Index.Index, so a
 * type can be found from an integer type index. ProtectedInitialize builds that dictionary after
 * the base has loaded the objects, and it links every type back to this set through SetTypeSet.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Quest.Schema.Common.Base;
using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.Interfaces.Types;

namespace Quest.Schema.Common.Types.Common
{
	/// <summary>
	/// Сет типов. Этот объект не должен ничего знать о дивизорах, т.е. здесь дивизоры просто кэшируются.
	/// Это отдельный класс для того, чтобы типизировать банку, т.е. сделать ее неизменяемой
	/// </summary>

	[DebuggerTypeProxy(typeof (TypeSet<>.SetDebugView))]
	public class TypeSet<TObject>: Set<TypeInfo, TObject>, ITypeSet<TObject>, ITypeSet
		where TObject : MainType
	{
		private Dictionary<Int32, TObject> m_mainTypes;

		#region Члены ITypeSet

		/// <summary>
		/// Keeps bits 14–30 and clears the low 14 bits and the sign bit; for example, 0x0000C005
		/// masks to 0x0000C000.
		/// </summary>
		public Int32 StrongTypeMask
		{ [DebuggerStepThrough]get { return 0x7FFFC000; } }

		public TObject GetObject(Int32 typeIndex)
		{
			Int32 sti = ((ITypeSet)this).StrongTypeMask & typeIndex;
			return m_mainTypes[sti];
		}

		public bool TryGetObject(Int32 typeIndex, out TObject type)
		{
			Int32 sti = ((ITypeSet)this).StrongTypeMask & typeIndex;
			return m_mainTypes.TryGetValue(sti, out type);
		}

		#endregion

		protected override void ProtectedInitialize()
		{
			m_mainTypes = new Dictionary<int, TObject>(Count);
			foreach (TObject type in Objects)
			{
				// Keys are stored unmasked, so a masked lookup only hits a type whose Index.Index
				// has its low 14 bits clear. A repeated key throws here.
				m_mainTypes.Add(type.Index.Index, type);
				type.SetTypeSet(this);
			}
		}

		protected sealed class SetDebugView
		{
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			private readonly TypeSet<TObject> m_obj;

			public SetDebugView(TypeSet<TObject> obj)
			{
				m_obj = obj;
			}

			public ICollection<TObject> Objects { [DebuggerStepThrough]get { return m_obj.Objects; } }
		}
	}
}
