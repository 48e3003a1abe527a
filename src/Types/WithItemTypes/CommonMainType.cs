/*
 * Keeps a main type's item types as a collection of common item types keyed by integer index, each
 * with its own condition. Item types are registered through the item-type container interfaces or
 * AddItemType. Derived classes find them again with GetItemTypesByMask, which filters by condition
 * crossing and by extension bit masks. Building a concrete main type runs the base initialization
 * first and then turns the common item types into concrete ones attached to the new object.
 */
using System;
using System.Collections.Generic;
using Quest.Schema.Common.Base;
using Quest.Schema.Common.Interfaces.Declarations;
using Quest.Schema.Common.Types.Common;
using Quest.Schema.Common.Types.Interfaces.Types;

namespace Quest.Schema.Common.Types.WithItemTypes
{
	/// <summary>
	/// The debugger shows the type info and the item type collection through DebugView.
	/// </summary>
	[System.Diagnostics.DebuggerTypeProxy(typeof(CommonMainType<,,,,,>.DebugView))]
	public abstract class CommonMainType<TDvsr, TMainType, TIMainType, TCItemType, TItemType, TContext> : Common.CommonMainType<TDvsr, TMainType, TContext>, IItemTypeCommonContainer<TDvsr>, IItemTypeContainer
		where TMainType : MainType<TItemType, TIMainType>, TIMainType, new()
		where TIMainType : Quest.Schema.Common.Interfaces.Types.IMainType
		where TCItemType : CommonItemType<TDvsr, TItemType, TIMainType, TContext>, new()
		where TItemType : ItemType<TIMainType>, new()
	{
		private readonly CommonObjectCollection<int, TCItemType, TDvsr, TItemType, ItemTypeContext<TIMainType, TContext>> m_types;

		protected CommonMainType()
		{
			m_types = new CommonObjectCollection<int, TCItemType, TDvsr, TItemType, ItemTypeContext<TIMainType, TContext>>();
		}

		public CommonObjectCollection<int, TCItemType, TDvsr, TItemType, ItemTypeContext<TIMainType, TContext>> ItemTypes
		{
			[System.Diagnostics.DebuggerStepThrough]
			get { return m_types; }
		}

		protected override void CustomInitialize(TMainType concreteObj, TContext context, TDvsr[] divisors)
		{
			base.CustomInitialize(concreteObj, context, divisors);
			// Item types are built with a context pairing the new concrete object with the
			// caller's context, and the result is wrapped in a collection tagged with Index.Index.
			concreteObj.SetItemTypes(new ItemTypeCollection<TItemType>(Index.Index,
				m_types.GetConcreteObjects(new ItemTypeContext<TIMainType, TContext>(concreteObj, context), divisors)));
		}

		private void AddCommonItemType(Condition<TDvsr> condition, int extension)
		{
			TCItemType commonItemType = new TCItemType();
			// The item type index is Info.Index with the extension bits ORed in; for example, an
			// Info.Index of 0x100 with extension 0x2 gives 0x102.
			commonItemType.Initialize(condition, Info.Index | extension);
			m_types.Add(commonItemType);
			// The display name is the main type's name followed by the string form of the
			// extension bits, set after the item type is already in the collection.
			commonItemType.SetDisplayName(Info.Name + Info.ExtensionInfos.ConvertToString(extension));
		}

		protected IEnumerable<TCItemType> GetItemTypesByMask(Condition<TDvsr> condition, params int[] itemTypeExtensionMasks)
		{
			return GetItemTypesByMask(condition, (IList<int>)itemTypeExtensionMasks);
		}

		protected IEnumerable<TCItemType> GetItemTypesByMask(Condition<TDvsr> condition, IList<int> itemTypeExtensionMasks)
		{
			// A null or empty mask list selects every item type whose condition crosses the given
			// one.
			if ((itemTypeExtensionMasks == null) || (itemTypeExtensionMasks.Count == 0))
			{
				foreach (TCItemType itemTypeContainer in ItemTypes)
				{
					if (itemTypeContainer.Condition.CheckCrossing(condition))
						yield return itemTypeContainer;
				}
			}
			else
			{
				foreach (TCItemType itemTypeContainer in ItemTypes)
				{
					if (itemTypeContainer.Condition.CheckCrossing(condition))
					{
						foreach (int itemType in itemTypeExtensionMasks)
						{
							// A zero mask matches only item types whose index has none of the main
							// type's extension bits set.
							if (itemType == 0)
							{
								if ((itemTypeContainer.Index & Info.ExtensionMask) != 0)
									continue;
							}
							else
							{
								// A nonzero mask matches when all of its bits are present in the
								// index; with index 0x21, mask 0x20 matches but 0x22 does not.
								if ((itemTypeContainer.Index & itemType) != itemType)
									continue;
							}

							yield return itemTypeContainer;
							// Stopping at the first matching mask keeps an item type from being
							// yielded twice when several masks fit it.
							break;
						}
					}
				}
			}
		}

		protected override void OnAfterInitialize() { }

		public override string ToString()
		{
			// The summary shows the main type's name and the number of common item types it holds.
			return string.Format("{0} CommonItemTypes:{1}", Info.Name, m_types.Count);
		}

		#region IItemTypeContainer members

		void IItemTypeContainer.AddItemType(int itemType)
		{
			AddCommonItemType(Condition, itemType);
		}

		#endregion

		#region IItemTypeCommonContainer members

		void IItemTypeCommonContainer<TDvsr>.AddItemType(Condition<TDvsr> condition, int extension)
		{
			AddCommonItemType(condition, extension);
		}

		#endregion

		protected void AddItemType(int itemType)
		{
			AddCommonItemType(Condition, itemType);
		}

		protected sealed class DebugView
		{
			private readonly CommonMainType<TDvsr, TMainType, TIMainType, TCItemType, TItemType, TContext> m_obj;

			public DebugView(CommonMainType<TDvsr, TMainType, TIMainType, TCItemType, TItemType, TContext> obj)
			{
				m_obj = obj;
			}

			public Quest.Schema.Common.Interfaces.Types.TypeInfo Info
			{
				[System.Diagnostics.DebuggerStepThrough]
				get { return m_obj.Index; }
			}

			public CommonObjectCollection<int, TCItemType, TDvsr, TItemType, ItemTypeContext<TIMainType, TContext>> Types
			{
				[System.Diagnostics.DebuggerStepThrough]
				get { return m_obj.m_types; }
			}
		}
	}
}
