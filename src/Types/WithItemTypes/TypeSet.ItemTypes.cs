/*
 * Adds to the type set an index of item types gathered from every main type, built during
 * initialization and used for lookup by index.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Quest.Schema.Common.Interfaces.Types;
using Quest.Schema.Common.Types.Common;

namespace Quest.Schema.Common.Types.WithItemTypes
{
	partial class TypeSet<TMainType, TItemType, TIMainType> : ITypeSetWithItemTypes<TMainType, TItemType>, ITypeSetForItemTypes<TItemType>
	{
		private Dictionary<Int32, TItemType> m_itemTypes;

		public IEnumerable<TItemType> ItemTypes
		{
			[DebuggerStepThrough]
			get
			{
				foreach (TItemType _type in m_itemTypes.Values)
					yield return _type;
			}
		}

		public TItemType GetItemType(Int32 typeIndex)
		{
			// Throws KeyNotFoundException for an unknown index; TryGetItemType avoids that.
			return m_itemTypes[typeIndex];
		}

		public Boolean ContainsItemType(Int32 typeIndex)
		{
			return m_itemTypes.ContainsKey(typeIndex);
		}

		public Boolean TryGetItemType(Int32 typeIndex, out TItemType type)
		{
			return m_itemTypes.TryGetValue(typeIndex, out type);
		}

		public override String ToString()
		{
			return String.Format("Divisor:{0} Main types:{1} Item types:{2}", Divisor, Count, m_itemTypes.Count);
		}

		protected override void ProtectedInitialize()
		{
			base.ProtectedInitialize();
			// The item-type members need ProtectedInitialize to have run first, because the
			// dictionary is created only here. Add throws if two item types share an index.
			m_itemTypes = new Dictionary<Int32, TItemType>();

			foreach (TMainType type in Objects)
			{
				foreach (TItemType itemType in type.ItemTypes)
				{
					m_itemTypes.Add(itemType.Index, itemType);
				}
			}
		}

		public TItemType this[Int32 index]
		{
			get { return m_itemTypes[index]; }
		}
	}
}
