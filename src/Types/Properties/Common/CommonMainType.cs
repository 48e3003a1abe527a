/*
 * Adds properties to a main type that already manages item types. Properties flagged as extensions
 * are stored once on the main type. Other properties are copied into the item types, each getting
 * a freshly generated instance, chosen by condition and optional extension masks. When a concrete
 * main type is built, the extension properties are materialized before the base class sets up the
 * item types, and GetProperties reads properties back by the same extension-or-item-type routing.
 */
using System;
using System.Collections.Generic;
using Quest.Schema.Common.ObjectProperties.Collection;
using Quest.Schema.Common.Base;
using Quest.Schema.Common.Interfaces.Declarations;
using Quest.Schema.Common.Interfaces.ObjectProperties;
using Quest.Schema.Common.ObjectProperties.Properties.Common;
using Quest.Schema.Common.Types.Interfaces.Properties.Common.Setters;
using Quest.Schema.Common.Types.WithItemTypes;

namespace Quest.Schema.Common.Types.Properties.Common
{
	/// <summary>
	/// The debugger shows instances through DebugView, which adds the extension properties to the
	/// item-type view of the base class.
	/// </summary>
	[System.Diagnostics.DebuggerTypeProxy(typeof(CommonMainType<,,,,,,>.DebugView))]
	public abstract class CommonMainType<TDvsr, TCItemType, TItemType, TICProperty, TIProperty, TPropDeclColl, TContext>
		: WithItemTypes.CommonMainType<TDvsr, MainType<TItemType, TIProperty, TPropDeclColl>, IPropertyMainType<TIProperty>, TCItemType, TItemType, TContext>,
			IPropertyCommonContainerWithItemTypes<TDvsr>,
			IPropertyContainerWithItemTypes,
			IPropertyCommonContainer<TDvsr>,
			IPropertyContainer
		where TCItemType : CommonItemType<TDvsr, TItemType, TICProperty, TIProperty, TPropDeclColl, TContext>, new()
		where TItemType : ItemType<TIProperty, TPropDeclColl>, new()
		where TICProperty : Quest.Schema.Common.ObjectProperties.Properties.Common.ICommonProperty<TDvsr, TIProperty, TContext>
		where TIProperty : IPropertyDeclaration
		where TPropDeclColl : PropertyDeclarationCollectionBase<TIProperty>, new()
	{
		private readonly CommonObjectCollection<PropertyInfo, TICProperty, TDvsr, TIProperty, TContext> m_extensionProperties;

		protected CommonMainType()
		{
			m_extensionProperties = new CommonObjectCollection<PropertyInfo, TICProperty, TDvsr, TIProperty, TContext>();
		}

		protected abstract TICProperty ProtectedGenerateCommonProperty<TValue>();

		protected override void CustomInitialize(MainType<TItemType, TIProperty, TPropDeclColl> concreteObj, TContext context, TDvsr[] divisors)
		{
			// Extension properties are made concrete for this context and divisors and attached to
			// the concrete object before the base call, which then builds the item types.
			concreteObj.SetExtensionProperties(m_extensionProperties.GetConcreteObjects(context, divisors));
			base.CustomInitialize(concreteObj, context, divisors);
		}

		protected IEnumerable<TICProperty> GetProperties(Condition<TDvsr> condition, PropertyInfo info, IList<int> extensionMasks)
		{
			// Extension properties exist only in m_extensionProperties, so one lookup by info is
			// returned and the condition and masks play no part.
			if (info.IsExtension)
				yield return m_extensionProperties[info];
			else
			{
				// Because this is an iterator, the exception below is raised only when the caller
				// enumerates to the end, after any matches were already yielded.
				bool isCorrectSelect = false;
				foreach (TCItemType itemType in GetItemTypesByMask(condition, extensionMasks))
				{
					TICProperty value;
					// A property is yielded only when the item type holds it and the property's
					// own condition crosses the requested one; item types without it are skipped
					// silently.
					if (itemType.TryGetProperty(info, out value)
						&& value.Condition.CheckCrossing(condition))
					{
						isCorrectSelect = true;
						yield return value;
					}
				}

				if (! isCorrectSelect) throw new ApplicationException("Any properties were selected by this condition");
			}
		}

		private TICProperty GenerateCommonProperty<TValue>(Condition<TDvsr> condition, PropertyInfo<TValue> info)
		{
			// Each call builds a new instance through the derived class's factory, so every item
			// type receives its own property object rather than a shared one.
			TICProperty commonProperty = ProtectedGenerateCommonProperty<TValue>();
			commonProperty.Initialize(condition, info);
			return commonProperty;
		}

		#region IPropertyContainer members

		void IPropertyContainer.AddProperty<TValue>(PropertyInfo<TValue> info)
		{
			((IPropertyCommonContainer<TDvsr>)this).AddProperty(Condition, info);
		}

		#endregion

		#region IPropertyCommonContainer members

		void IPropertyCommonContainer<TDvsr>.AddProperty<TValue>(Condition<TDvsr> condition, PropertyInfo<TValue> info)
		{
			if (ReferenceEquals(info, null)) throw new ArgumentNullException("info");
			// Extension properties get one instance on the main type. Other properties get one
			// instance in every item type, regardless of that item type's condition, each carrying
			// the caller's condition.
			if (info.IsExtension)
				m_extensionProperties.Add(GenerateCommonProperty(condition, info));
			else
				foreach (TCItemType itemType in ItemTypes)
					itemType.AddProperty(GenerateCommonProperty(condition, info));
		}

		#endregion

		#region IPropertyCommonContainerWithItemTypes members

		void IPropertyCommonContainerWithItemTypes<TDvsr>.AddProperty<TValue>(Condition<TDvsr> condition, PropertyInfo<TValue> info, params int[] itemTypeExtensionMasks)
		{
			if (ReferenceEquals(info, null)) throw new ArgumentNullException("info");
			// Masks select item types, and extension properties are never stored in item types, so
			// they are refused here.
			if (info.IsExtension) throw new ArgumentException("Try use extension property info in item type depend context");
			foreach (TCItemType itemType in GetItemTypesByMask(condition, itemTypeExtensionMasks))
				itemType.AddProperty(GenerateCommonProperty(condition, info));
		}

		#endregion

		#region IPropertyContainerWithItemTypes members

		void IPropertyContainerWithItemTypes.AddProperty<TValue>(PropertyInfo<TValue> info, params int[] itemTypes)
		{
			// Item types are filtered against the main type's own Condition, and each generated
			// property takes the condition of the item type it is added to.
			foreach (TCItemType itemType in GetItemTypesByMask(Condition, itemTypes))
				itemType.AddProperty(GenerateCommonProperty(itemType.Condition, info));
		}

		#endregion

		protected sealed class DebugView
		{
			private readonly CommonMainType<TDvsr, TCItemType, TItemType, TICProperty, TIProperty, TPropDeclColl, TContext> m_obj;
			private readonly WithItemTypes.CommonMainType<TDvsr, MainType<TItemType, TIProperty, TPropDeclColl>,
				IPropertyMainType<TIProperty>, TCItemType, TItemType, TContext>.DebugView m_debugView;

			/// <summary>
			/// Reuses the base class's debug view so Types looks exactly as it does for a main type
			/// without properties.
			/// </summary>
			public DebugView(CommonMainType<TDvsr, TCItemType, TItemType, TICProperty, TIProperty, TPropDeclColl, TContext> obj)
			{
				m_obj = obj;
				m_debugView = new WithItemTypes.CommonMainType<TDvsr, MainType<TItemType, TIProperty, TPropDeclColl>, IPropertyMainType<TIProperty>, TCItemType, TItemType, TContext>
					.DebugView(m_obj);
			}

			public Quest.Schema.Common.Interfaces.Types.TypeInfo Info
			{
				[System.Diagnostics.DebuggerStepThrough]
				get { return m_obj.Index; }
			}

			public object Types
			{
				[System.Diagnostics.DebuggerStepThrough]
				get { return m_debugView.Types; }
			}


			public object ExtensionProperties
			{
				[System.Diagnostics.DebuggerStepThrough]
				get { return m_obj.m_extensionProperties; }
			}
		}
	}

}
